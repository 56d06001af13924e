// Stand-in for the ImageTools library, which no registry here serves: the GIF and BMP decoders and
// the PNG encoder that ContactsDriver calls, handed on to SixLabors.ImageSharp.
using System.IO;
using ImageTools.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace ImageTools
{
    public class ExtendedImage
    {
        internal Image<Rgba32> Pixels { get; set; }
    }
}

namespace ImageTools.IO
{
    public interface IImageDecoder
    {
        void Decode(ExtendedImage image, Stream stream);
    }

    public interface IImageEncoder
    {
        void Encode(ExtendedImage image, Stream stream);
    }
}

namespace ImageTools.IO.Gif
{
    public class GifDecoder : IImageDecoder
    {
        public void Decode(ExtendedImage image, Stream stream)
        {
            image.Pixels = Image.Load<Rgba32>(stream, new SixLabors.ImageSharp.Formats.Gif.GifDecoder());
        }
    }
}

namespace ImageTools.IO.Bmp
{
    public class BmpDecoder : IImageDecoder
    {
        public void Decode(ExtendedImage image, Stream stream)
        {
            image.Pixels = Image.Load<Rgba32>(stream, new SixLabors.ImageSharp.Formats.Bmp.BmpDecoder());
        }
    }
}

namespace ImageTools.IO.Png
{
    public class PngEncoder : IImageEncoder
    {
        public void Encode(ExtendedImage image, Stream stream)
        {
            image.Pixels.SaveAsPng(stream);
        }
    }
}
