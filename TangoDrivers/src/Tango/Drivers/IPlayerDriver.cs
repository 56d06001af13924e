using System;
using System.Runtime.InteropServices;

namespace Tango.Drivers
{
    /// <summary>
    /// Used to talk with the native tango client driver.
    /// </summary>
    [ComImport]
    [Guid("64A8BF37-4E1D-4b59-B6AB-66BB43D4D839")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPlayerDriver
    {
        /// <summary>
        /// The driver implementation is neccessary open calls.
        /// </summary>
        void StartAudioPlaying();

        /// <summary>
        /// The driver implementation is neccessary close calls.
        /// </summary>
        void StopAudioPlaying();
    }
}
