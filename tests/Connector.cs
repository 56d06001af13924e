using System.Collections.Concurrent;
using Tango.Drivers;
using Xunit;

// The drivers, the stand-in address book and DriversManager are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tango.Tests
{
    /// <summary>
    /// Plays the native engine's side of IContactsDriverConnector: it queues each payload it gets.
    /// </summary>
    internal sealed class Connector : IContactsDriverConnector
    {
        private readonly BlockingCollection<byte[]> _payloads = new BlockingCollection<byte[]>();

        public bool LastResult { get; private set; }

        public void OnGetAllContactsComplete(byte[] data, int length, bool result)
        {
            Assert.Equal(data.Length, length);
            LastResult = result;
            _payloads.Add(data);
        }

        /// <summary>
        /// The next payload, or null when none comes within the time.
        /// </summary>
        public byte[] Next(int milliseconds = 5000)
        {
            byte[] data;
            return _payloads.TryTake(out data, milliseconds) ? data : null;
        }
    }
}
