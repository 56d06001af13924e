using System;
using System.Runtime.InteropServices;

namespace Tango.Drivers
{
    /// <summary>
    /// Used to talk with the native tango client driver.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("A02A49F4-E0B7-4571-8C10-D33EEDE8BE1C")]
    public interface IRendererDriver
    {
        /// <summary>
        /// Only length bytes are marshalled in, and changes are not copied back. Linesize is the
        /// row stride in bytes and may exceed the visible width.
        /// </summary>
        void RenderVideoFrame([In][MarshalAs(UnmanagedType.LPArray,
        SizeParamIndex = 1)] byte[] buffer, int length, int width, int height, int linesize);
    }
}
