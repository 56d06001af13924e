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
    [Guid("6CE4EBA3-B1EA-4851-A841-E2262B2E6219")]
    public interface IRecorderDriver
    {
        /// <summary>
        /// The driver implementation is neccessary open calls.
        /// </summary>
        void StartAudioRecording();

        /// <summary>
        /// The driver implementation is neccessary close calls.
        /// </summary>
        void StopAudioRecording();
    }

    /// <summary>
    /// Used to talk with the tango client.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2FE4063F-74FD-4c6f-BD2A-BED090D4590D")]
    public interface IRecorderDriverConnector
    {
        /// <summary>
        /// The registered driver is what the native side later calls to start and stop recording.
        /// </summary>
        void RegisterRecorderDriver(IRecorderDriver RecorderDriver);

        /// <summary>
        /// SizeParamIndex 1 makes Length the marshalled element count, so Length must not exceed
        /// Buffer.Length. In and Out copy the array both ways.
        /// </summary>
        void OnAudioBufferReady([In][Out][MarshalAs(UnmanagedType.LPArray,
            SizeParamIndex = 1)] byte[] Buffer, int Length);
    }
}
