using System;
using System.Runtime.InteropServices;

namespace Tango.Drivers
{
    /// <summary>
    /// Provides an interface to tClient Drivers SoundEff player.
    /// </summary>
    [ComImport]
    [Guid("146AFB58-F521-4DBF-BEC9-37041F6B7D17")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISoundEffPlayerDriverConnector
    {
        /// <summary>
        /// The native side plays ringtone and ringback through the registered driver, using the
        /// SoundType values shared with it.
        /// </summary>
        void RegisterDriver(ISoundEffPlayerDriver driver);
    }

}
