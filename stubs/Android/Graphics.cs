// Stand-in for Android.Graphics: Bitmap wraps an ImageSharp image, so decode, scale and JPEG compress are real.
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        internal readonly Image<Rgba32> Image;
        internal Bitmap(Image<Rgba32> image) { Image = image; }
        public int Width => Image.Width;
        public int Height => Image.Height;
        public int ByteCount => Width * Height * 4;

        public enum CompressFormat { Jpeg, Png, Webp }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // Webp is saved as JPEG here and the result is always true, while Android encodes each
            // format and returns false on failure.
            if (format == CompressFormat.Png) Image.SaveAsPng(stream);
            else Image.SaveAsJpeg(stream, new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder { Quality = Math.Clamp(quality, 1, 100) });
            return true;
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.Image.Clone(x => x.Resize(Math.Max(1, dstWidth), Math.Max(1, dstHeight))));

        /// <summary>
        /// The matrix and filter are ignored, so a rotation or scale set on the matrix is lost,
        /// unlike on Android, which applies it.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap src, int x, int y, int width, int height, Matrix m, bool filter) =>
            new Bitmap(src.Image.Clone(c => c.Crop(new Rectangle(x, y, width, height))));

        public void Recycle() { }
        public bool IsRecycled => false;
    }

    public class Matrix : Java.Lang.Object
    {
        public bool PostScale(float sx, float sy) => true;
        public bool PostRotate(float degrees) => true;
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            try { return new Bitmap(SixLabors.ImageSharp.Image.Load<Rgba32>(new ReadOnlySpan<byte>(data, offset, length))); }
            catch (Exception) { return null; }
        }
        public static Bitmap DecodeFile(string path) => File.Exists(path) ? DecodeByteArray(File.ReadAllBytes(path), 0, (int)new FileInfo(path).Length) : null;
        public static Bitmap DecodeStream(Stream stream)
        {
            using var ms = new MemoryStream();
            stream.CopyTo(ms);
            return DecodeByteArray(ms.ToArray(), 0, (int)ms.Length);
        }
    }

    public struct Color
    {
        public Color(int argb) { ToArgb = argb; }
        public int ToArgb { get; }
        /// <summary>
        /// Six hex digits leave alpha at 0 here, while Android makes #RRGGBB opaque, and colour
        /// names that Android accepts fail to parse.
        /// </summary>
        public static Color ParseColor(string text) => new Color(Convert.ToInt32(text.TrimStart('#'), 16));
        public static Color Rgb(int r, int g, int b) => new Color((0xff << 24) | (r << 16) | (g << 8) | b);
        public static Color Red => new Color(unchecked((int)0xffff0000));
        public static Color Green => new Color(unchecked((int)0xff00ff00));
        public static Color Blue => new Color(unchecked((int)0xff0000ff));
        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color White => new Color(unchecked((int)0xffffffff));
        public static Color Gray => new Color(unchecked((int)0xff888888));
        public static Color Transparent => new Color(0);
        public static Color DarkGreen => new Color(unchecked((int)0xff006400));
        public static Color Orange => new Color(unchecked((int)0xffffa500));
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2 }
    public class Typeface : Java.Lang.Object { public static Typeface Default => new Typeface(); }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }
    public class ColorDrawable : Drawable { public ColorDrawable(Color color) { } }
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
}

namespace Android.Graphics.Pdf { public class PdfDocument : Java.Lang.Object { } }
