/*
 * COM interface, IUnknown-based, that lets managed code register a renderer driver with the client
 * and read screen-log bytes into a caller buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace Tango.Drivers
{
    /// <summary>
    /// Used to talk with the tango client.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("495248EF-9C82-472a-A220-9DFA568D248F")]
    public interface IRendererDriverConnector
    {
        void RegisterRendererDriver(IRendererDriver RendererDriver);
        /// <summary>
        /// SizeParamIndex = 1 makes the marshaller size Buffer from Length, so Length should not
        /// exceed the array; filled bytes are copied back, and DataLen returns separately.
        /// </summary>
        void GetScreenLog([Out][MarshalAs(UnmanagedType.LPArray,
            SizeParamIndex = 1)] byte[] Buffer, int Length, out int DataLen);
    }
}
