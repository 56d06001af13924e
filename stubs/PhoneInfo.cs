// Stand-in for the phone's Microsoft.Phone.Info (the device and its operating system, which can't
// be had here): the maker, the model and the extended properties that the drivers read. The
// example and the tests may set them.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.Phone.Info
{
    public static class DeviceStatus
    {
        public static string DeviceManufacturer { get; set; } = "Stand-in";

        public static string DeviceName { get; set; } = Environment.MachineName;
    }

    public static class DeviceExtendedProperties
    {
        /// <summary>
        /// The properties by name. "DeviceUniqueId" is 20 bytes derived from this machine's name.
        /// </summary>
        public static readonly Dictionary<string, object> Values = new Dictionary<string, object>
        {
            { "DeviceUniqueId", SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)) },
        };

        public static bool TryGetValue(string propertyName, out object propertyValue)
        {
            return Values.TryGetValue(propertyName, out propertyValue);
        }
    }
}
