using System;
using System.Runtime.InteropServices;

namespace Tango.Drivers
{
    /// <summary>
    /// Used to talk with the native tango client driver.
    /// </summary>
    [ComImport]
    [Guid("2AC187ED-3D3F-4BDF-8944-ED63C7D40E3F")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IContactsDriver
    {
        /// <summary>
        /// Loads the address book; the result comes back through
        /// IContactsDriverConnector.OnGetAllContactsComplete.
        /// </summary>
        void GetAllContacts();
    }
}
