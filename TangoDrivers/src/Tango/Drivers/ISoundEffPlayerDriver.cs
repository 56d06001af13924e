using System;
using System.Runtime.InteropServices;

namespace Tango.Drivers
{
    /// <summary>
    /// A sound effect type.
    /// Values must equal to drivers SoundType enum values.
    /// </summary>
    public enum SoundType
    {
        /// <summary>
        /// Values cross the COM boundary as plain integers, so renumbering or reordering these
        /// members changes which sound the native side plays.
        /// </summary>
        RingTone = 0,
        RingBack = 1,
        Invalid = 2,
    }

    /// <summary>
    /// Provides an interface to tClient Drivers SoundEff player.
    /// </summary>
    [ComImport]
    [Guid("EEA90A6C-A912-4769-ADC0-95D2D9A7FEFD")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISoundEffPlayerDriver
    {
        void Play(SoundType SoundType);

        void Stop();
    }
}
