// Stand-in for the protobuf-csharp-port runtime (namespace Google.ProtocolBuffers), which no
// registry here serves. It holds only what this project's messages call; the wire encoding is
// handed on to Google.Protobuf's CodedOutputStream, so the bytes are real protocol-buffer bytes.
using System.IO;
using Google.Protobuf;

namespace Google.ProtocolBuffers
{
    /// <summary>
    /// The immutable bytes of a serialized message.
    /// </summary>
    public sealed class ByteString
    {
        internal readonly byte[] _bytes;

        internal ByteString(byte[] bytes)
        {
            _bytes = bytes;
        }

        public byte[] ToByteArray()
        {
            return (byte[])_bytes.Clone();
        }
    }

    public abstract class GeneratedMessageLite<TMessage, TBuilder>
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
        /// <summary>
        /// Writes the fields that were set, in the order of their numbers.
        /// </summary>
        public abstract void WriteTo(CodedOutputStream output);

        public ByteString ToByteString()
        {
            MemoryStream stream = new MemoryStream();
            CodedOutputStream output = new CodedOutputStream(stream);
            WriteTo(output);
            output.Flush();
            return new ByteString(stream.ToArray());
        }

        /// <summary>
        /// Writes a nested message as a length-delimited field; nothing when it is null (unset).
        /// </summary>
        protected static void WriteMessage<TOther, TOtherBuilder>(CodedOutputStream output, int fieldNumber,
            GeneratedMessageLite<TOther, TOtherBuilder> message)
            where TOther : GeneratedMessageLite<TOther, TOtherBuilder>
            where TOtherBuilder : GeneratedBuilderLite<TOther, TOtherBuilder>
        {
            if (message != null)
            {
                output.WriteTag(fieldNumber, WireFormat.WireType.LengthDelimited);
                output.WriteBytes(Google.Protobuf.ByteString.CopyFrom(message.ToByteString()._bytes));
            }
        }

        /// <summary>
        /// Writes a string field; nothing when it is null (unset).
        /// </summary>
        protected static void WriteString(CodedOutputStream output, int fieldNumber, string value)
        {
            if (value != null)
            {
                output.WriteTag(fieldNumber, WireFormat.WireType.LengthDelimited);
                output.WriteString(value);
            }
        }
    }

    public abstract class GeneratedBuilderLite<TMessage, TBuilder>
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
    }
}

// The generated file VideoMailOperationType.cs names these two namespaces of the runtime in its
// using aliases; across an assembly reference a namespace exists only through a type in it.
namespace Google.ProtocolBuffers.Collections
{
    internal static class NamespaceHolder
    {
    }
}

namespace Google.ProtocolBuffers.Descriptors
{
    internal static class NamespaceHolder
    {
    }
}
