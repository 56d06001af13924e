/*
 * COM interface for reading device values into buffers the caller supplies. SizeParamIndex = 1
 * tells the marshaler to take the array length from buffsize.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Tango.Drivers
{
    /// <summary>
    /// Used to talk with the native tango client driver.
    /// </summary>
    [ComImport]
    [Guid("BF77C553-3EE4-4728-BB89-FAC4C784DAF5")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDevInfoDriver
    {
        /// <summary>
        /// Reports the number of bytes written through size, which is passed by ref.
        /// </summary>
        void device_id([Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] data, int buffsize, ref int size);

        void device_model([Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] char[] data, int buffsize, out int size);

        /// <summary>
        /// Takes the subscriber number together with the international flag as an int.
        /// </summary>
        void subscriber_number(StringBuilder subscriberNumber, int isSubscriberNumInternational);

        void get_locale([Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] char[] data, int buffsize, out int size);

        void get_publish_id([Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] char[] data, int buffsize, out int size);
    }
}
