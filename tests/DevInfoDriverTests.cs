/*
 * Checks the shared IDevInfoDriver's calls that fill caller buffers and report a length, against
 * the DeviceStatus, DeviceExtendedProperties and culture values they read. Tests change those
 * static values and restore what other tests rely on in finally blocks.
 */
using System.Globalization;
using System.Linq;
using Microsoft.Phone.Info;
using Tango.Drivers;
using Xunit;

namespace Tango.Tests
{
    public class DevInfoDriverTests
    {
        private readonly IDevInfoDriver _driver = DriversManager.Instance.DevInfoDriver;

        [Fact]
        public void DeviceIdCopiesTheUniqueIdUpToTheBufferSize()
        {
            byte[] uniqueId = (byte[])DeviceExtendedProperties.Values["DeviceUniqueId"];
            byte[] data = new byte[32];
            int size = 0;

            // A 32-byte buffer holds the whole unique id here, and size reports how many bytes
            // were copied.
            _driver.device_id(data, data.Length, ref size);
            Assert.Equal(uniqueId, data.Take(size));

            // With buffsize 8, the copy stops at 8 bytes.
            _driver.device_id(data, 8, ref size);
            Assert.Equal(8, size);

            // Without the property, the driver reports size 0; finally puts it back because the
            // property bag is shared with other tests.
            DeviceExtendedProperties.Values.Remove("DeviceUniqueId");
            try
            {
                _driver.device_id(data, data.Length, ref size);
                Assert.Equal(0, size);
            }
            finally
            {
                DeviceExtendedProperties.Values["DeviceUniqueId"] = uniqueId;
            }
        }

        private delegate void TextGetter(char[] data, int buffsize, out int size);

        /// <summary>
        /// Calls a getter with a fresh buffer and keeps only the first size chars.
        /// </summary>
        private static string Text(TextGetter getter, int buffsize = 64)
        {
            char[] data = new char[buffsize];
            int size;
            getter(data, buffsize, out size);
            return new string(data, 0, size);
        }

        [Fact]
        public void TextsAreCutToOneLessThanTheBufferSize()
        {
            DeviceStatus.DeviceManufacturer = "NOKIA";
            DeviceStatus.DeviceName = "Lumia 800";
            CultureInfo culture = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            try
            {
                Assert.Equal("NOKIA Lumia 800", Text(_driver.device_model));
                // The model is the manufacturer, a space and the name; buffsize 4 keeps three
                // chars, giving "NOK".
                Assert.Equal("NOK", Text(_driver.device_model, 4));
                // The locale follows CurrentUICulture, which is set above and restored in finally.
                Assert.Equal("fr-FR", Text(_driver.get_locale));
                Assert.Equal("1741b051-dd69-400e-8e13-273ba3f145fe", Text(_driver.get_publish_id));
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Theory]
        [InlineData("HTC", "HD7S T9292", true)]
        [InlineData("HTC", "Windows Phone 8X", false)]
        [InlineData("SAMSUNG", "Trophy", false)]
        public void OnlyOldHtcModelsAreFlagged(string manufacturer, string name, bool isOld)
        {
            DeviceStatus.DeviceManufacturer = manufacturer;
            DeviceStatus.DeviceName = name;

            // A new DevInfoDriver reads the values set above; among these cases, only the HTC HD7S
            // T9292 is expected to be flagged.
            Assert.Equal(isOld, new DevInfoDriver().IsHTCOldDevices);
        }
    }
}
