using System;
using System.Runtime.InteropServices;

namespace Tango.Drivers
{
    /// <summary>
    /// Used to talk with the tango client.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9AB8D897-3AA4-4C7E-BCFF-D5E31AEF05E1")]
    public interface IContactsDriverConnector
    {
        /// <summary>
        /// Data holds length bytes of a serialized ContactsPayload. Result is false when the
        /// address book search could not be started.
        /// </summary>
        void OnGetAllContactsComplete([In][Out][MarshalAs(UnmanagedType.LPArray,
            SizeParamIndex = 1)] byte[] data, int length, bool result);
    }
}
