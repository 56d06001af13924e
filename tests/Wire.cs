using System.Collections.Generic;
using System.Linq;
using System.Text;
using Google.Protobuf;

namespace Tango.Tests
{
    /// <summary>
    /// Reads one level of a protocol-buffer message: each field number with its values, a long for
    /// a varint and the raw bytes for a length-delimited field.
    /// </summary>
    internal static class Wire
    {
        public static ILookup<int, object> Read(byte[] bytes)
        {
            CodedInputStream input = new CodedInputStream(bytes);
            List<KeyValuePair<int, object>> fields = new List<KeyValuePair<int, object>>();
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                object value = WireFormat.GetTagWireType(tag) == WireFormat.WireType.Varint
                    ? input.ReadInt64() : (object)input.ReadBytes().ToByteArray();
                fields.Add(new KeyValuePair<int, object>(WireFormat.GetTagFieldNumber(tag), value));
            }
            return fields.ToLookup(field => field.Key, field => field.Value);
        }

        public static ILookup<int, object> Message(ILookup<int, object> fields, int number)
        {
            return Read((byte[])fields[number].Single());
        }

        public static string Text(ILookup<int, object> fields, int number)
        {
            return fields.Contains(number) ? Encoding.UTF8.GetString((byte[])fields[number].Single()) : null;
        }
    }
}
