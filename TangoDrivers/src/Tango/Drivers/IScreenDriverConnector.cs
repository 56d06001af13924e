using System;
using System.Runtime.InteropServices;
namespace Tango.Drivers
{
    /// <summary>
    /// Used to talk with the tango client.
    /// </summary>
    [ComImport]
    [Guid("96E028AE-809B-4778-93C6-29956D3DBA7E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScreenDriverConnector
    {
        /// <summary>
        /// The screen driver interface is declared elsewhere and must itself be COM-visible to pass
        /// here.
        /// </summary>
        void RegisterDriver(IScreenDriver ScreenDriver);
    }
}
