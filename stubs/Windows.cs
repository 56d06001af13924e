// Stand-in for the phone's UI framework (System.Windows, which can't be had here): the UI
// dispatcher, and BitmapImage, which like the phone's decodes PNG and JPEG only. The decoding is
// handed on to SixLabors.ImageSharp.
using System.IO;
using System.Threading;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Formats.Png;

namespace System.Windows
{
    public class Deployment
    {
        private static readonly Deployment _current = new Deployment();

        public static Deployment Current
        {
            get { return _current; }
        }

        public Threading.Dispatcher Dispatcher { get; } = new Threading.Dispatcher();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        /// <summary>
        /// Runs the delegate later, on another thread.
        /// </summary>
        public void BeginInvoke(Delegate method, params object[] args)
        {
            ThreadPool.QueueUserWorkItem(o => method.DynamicInvoke(args));
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
        private static readonly SixLabors.ImageSharp.Configuration PhoneFormats =
            new SixLabors.ImageSharp.Configuration(new PngConfigurationModule(), new JpegConfigurationModule());

        /// <summary>
        /// Decodes a PNG or JPEG image from where the stream stands; anything else throws.
        /// </summary>
        public void SetSource(Stream streamSource)
        {
            using (Image.Load(PhoneFormats, streamSource))
            {
            }
        }
    }
}
