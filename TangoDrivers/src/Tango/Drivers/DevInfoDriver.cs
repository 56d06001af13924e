/*
 * Supplies device facts to the caller of IDevInfoDriver: the unique device id, the model string,
 * the UI locale and the app's product id are copied into caller-owned buffers, cut to fit, with
 * size reporting the count written. The subscriber number is not read from the device but pushed
 * in through subscriber_number and kept for the contacts driver, which matches it against contact
 * phone numbers. The constructor flags older HTC models by name. The product id is read from the
 * app manifest on first use and cached.
 */
using System;
using Microsoft.Phone.Info;
using System.Runtime.InteropServices;
using Tango.Toolbox;
using System.Globalization;
using Microsoft.Xna.Framework;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using System.IO;

namespace Tango.Drivers
{
    public class DevInfoDriver : IDevInfoDriver
    {
        /**
         * Why we need a blacklist for HTC device?
         * 
         * For HTC devices appeared before HD 8X and 8S, the phone number is missing even the SIM is correctly inserted.
         * To reduce the registration time for new users, we need to detect if the device is an HTC device.
         * So we can legally collect and upload HTC's own identifier code.
         */
        static private readonly string[] _HTCOldDeviceNames = { 
            "7 Trophy",
            "Trophy",
            "7 Pro",
            "Arrive",
            "Surround",
            "HD7S",
            "HD7",
            "7 Mozart"
        };

        private string _applicationProductId;

        public string SubscriberNumber
        {
            get;
            private set;
        }

        public bool IsSubscriberNumInternational
        {
            get;
            private set;
        }

        public bool IsHTCOldDevices
        {
            get;
            private set;
        }

        public DevInfoDriver()
        {
            SubscriberNumber = string.Empty;

            // The manufacturer is uppercased before the "HTC" check, so the match ignores case.
            string manuName = DeviceStatus.DeviceManufacturer.ToUpper();
            IsHTCOldDevices = false;
            if (manuName.Contains("HTC"))
            {
                // Got a HTC device, detect the old tech devices
                string deviceName = DeviceStatus.DeviceName.ToLower();
                // find device name from blacklist ignore case
                for(int i=0;i< _HTCOldDeviceNames.Length;i++)
                {
                    if(deviceName.Contains(_HTCOldDeviceNames[i].ToLower()))
                    {
                        Logger.Trace("HTC old device detected.");
                        IsHTCOldDevices = true;
                        break;
                    }
                }
            }
        }

        #region IDevInfoDriver Members

        void IDevInfoDriver.device_id([Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] data, int buffsize, ref int size)
        {
            object id;
            if (DeviceExtendedProperties.TryGetValue("DeviceUniqueId", out id))
            {
                byte[] bid = (byte[])id;
                // The whole buffer may be filled here, with no slot held back, unlike the char
                // copies below. A 20-byte id into a 10-byte buffer gives size 10.
                size = buffsize < bid.Length ? buffsize : bid.Length;
                for (int i = 0; i < size; ++i)
                {
                    data[i] = bid[i];
                }
            }
            else
            {
                // A missing id is reported as zero bytes written; data is left untouched.
                size = 0;
            }
        }


        void IDevInfoDriver.device_model([Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] char[] data, int buffsize, out int size)
        {
            String deviceModel = DeviceStatus.DeviceManufacturer + " " + DeviceStatus.DeviceName;
            Logger.Trace("device model :" + deviceModel);
            char[] deviceModelCharArray = deviceModel.ToCharArray();
            // At most buffsize - 1 chars are copied, and size counts only those chars. A 20-char
            // model into a 16-char buffer gives size 15, and the model is cut short.
            size = Math.Min(buffsize - 1, deviceModelCharArray.Length);
            for (int i = 0; i < size; ++i)
            {
                data[i] = deviceModelCharArray[i];
            }
        }

        void IDevInfoDriver.subscriber_number(StringBuilder subscriberNumber, int isSubscriberNumInternational)
        {
            SubscriberNumber = subscriberNumber.ToString();
            
            // Any nonzero flag counts as international, not only 1.
            IsSubscriberNumInternational = isSubscriberNumInternational != 0;
            Logger.Trace("get SubscriberNumber: " + SubscriberNumber + ", IsInternational = " + IsSubscriberNumInternational);
        }


        void IDevInfoDriver.get_locale([Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] char[] data, int buffsize, out int size)
        {
            String locale = System.Globalization.CultureInfo.CurrentUICulture.TextInfo.CultureName;
            Logger.Trace("get Locale: " + locale);
            char[] localeCharArray = locale.ToCharArray();
            size = Math.Min(buffsize - 1, localeCharArray.Length);
            for (int i = 0; i < size; ++i)
            {
                data[i] = localeCharArray[i];
            }
        }

        void IDevInfoDriver.get_publish_id([Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] char[] data, int buffsize, out int size)
        {
            string productId = ApplicationProductId;
            Logger.Trace("get publish id: " + productId);
            char[] charArray = productId.ToCharArray();
            size = Math.Min(buffsize - 1, charArray.Length);
            for (int i = 0; i < size; ++i)
            {
                data[i] = charArray[i];
            }
        }

        #endregion

        public string ApplicationProductId
        {
            get
            {
                // Only a non-empty result is cached, so an empty id from LoadProductId is loaded
                // again on every read.
                if (string.IsNullOrEmpty(_applicationProductId))
                {
                    _applicationProductId = LoadProductId();
                }
                return _applicationProductId;
            }
        }

        private string LoadProductId()
        {
            using (Stream stream = TitleContainer.OpenStream("WMAppManifest.xml"))
            {
                var document = XElement.Load(stream);

                // Only the first App element's ProductID is used; later App elements are ignored.
                var id = document.Descendants("App").Select(app => app.Attribute("ProductID").Value).FirstOrDefault();

                if (string.IsNullOrEmpty(id))
                    return string.Empty;

                // Parsing through Guid rewrites the id in the standard hyphenated lowercase form,
                // whatever the manifest's braces or case.
                return new Guid(id).ToString();
            }
        }
    }
}
