// Stand-in for Mono.Android's Android.Graphics: bitmaps (holding the bytes they were made
// from), canvas, typefaces and the small value types. Nothing is drawn.
using System;
using System.IO;
using Android.Content.Res;

namespace Android.Graphics
{
    /// <summary>
    /// An image: the encoded bytes it was decoded from (or none for a blank one) and its size.
    /// </summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        byte[] bytes;

        internal Bitmap(byte[] bytes, int width, int height, Config config)
        {
            this.bytes = bytes;
            Width = width;
            Height = height;
            BitmapConfig = config;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public Config BitmapConfig { get; private set; }

        public bool IsRecycled { get; private set; }

        /// <summary>Where the bitmap came from (a URL or file), when known.</summary>
        internal string Source { get; set; }

        /// <summary>The encoded bytes (empty for a bitmap created blank).</summary>
        internal byte[] Bytes
        {
            get { return bytes ?? new byte[0]; }
        }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(null, width, height, config);
        }

        /// <summary>
        /// Writes the image to the stream: its original bytes (nothing is re-encoded).
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // A recycled bitmap returns false here; Android throws IllegalStateException for it.
            if (IsRecycled)
                return false;
            // Format and quality are ignored, and a blank bitmap writes zero bytes; Android
            // encodes its pixels in the requested format.
            byte[] data = Bytes;
            stream.Write(data, 0, data.Length);
            return true;
        }

        public void Recycle()
        {
            IsRecycled = true;
        }

        public enum Config
        {
            Alpha8 = 1,
            Rgb565 = 3,
            Argb4444 = 4,
            Argb8888 = 5
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
            public static readonly CompressFormat Png = new CompressFormat("PNG");
        }
    }

    /// <summary>
    /// Makes bitmaps from encoded images; the size is read from a PNG, GIF or JPEG header.
    /// </summary>
    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null || length <= 0)
                return null;
            byte[] bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            int width, height;
            if (!ReadSize(bytes, out width, out height))
                return null;
            return new Bitmap(bytes, width, height, Bitmap.Config.Argb8888);
        }

        public static Bitmap DecodeFile(string pathName)
        {
            if (!File.Exists(pathName))
                return null;
            byte[] bytes = File.ReadAllBytes(pathName);
            Bitmap bitmap = DecodeByteArray(bytes, 0, bytes.Length);
            if (bitmap != null)
                bitmap.Source = pathName;
            return bitmap;
        }

        /// <summary>
        /// The pixel size in a PNG, GIF or JPEG header; other data is not an image.
        /// </summary>
        static bool ReadSize(byte[] b, out int width, out int height)
        {
            width = height = 0;
            // Only PNG, GIF and JPEG headers are recognised, so other formats Android decodes,
            // such as BMP and WebP, give null here.
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return true;
            }
            if (b.Length >= 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
            {
                width = b[6] | (b[7] << 8);
                height = b[8] | (b[9] << 8);
                return true;
            }
            if (b.Length >= 4 && b[0] == 0xff && b[1] == 0xd8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xff)
                        return false;
                    int marker = b[i + 1];
                    int length = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc)
                    {
                        height = (b[i + 5] << 8) | b[i + 6];
                        width = (b[i + 7] << 8) | b[i + 8];
                        return true;
                    }
                    i += 2 + length;
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Draws into a bitmap: nothing is drawn.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        internal Bitmap Bitmap { get; private set; }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Width()
        {
            return Right - Left;
        }

        public int Height()
        {
            return Bottom - Top;
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    /// <summary>
    /// A font face (not interpreted).
    /// </summary>
    public class Typeface : Java.Lang.Object
    {
        Typeface(string name, TypefaceStyle style)
        {
            Name = name;
            Style = style;
        }

        internal string Name { get; private set; }

        public TypefaceStyle Style { get; private set; }

        public static Typeface Default = new Typeface("sans-serif", TypefaceStyle.Normal);
        public static Typeface Serif = new Typeface("serif", TypefaceStyle.Normal);
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            // No asset is opened, so any path succeeds; Android throws a RuntimeException when the
            // font asset cannot be found.
            return new Typeface(path, TypefaceStyle.Normal);
        }

        public static Typeface Create(Typeface family, TypefaceStyle style)
        {
            return new Typeface(family == null ? "sans-serif" : family.Name, style);
        }

        public static Typeface Create(string familyName, TypefaceStyle style)
        {
            return new Typeface(familyName, style);
        }
    }

    public enum Format
    {
        Unknown = 0,
        Transparent = -2,
        Translucent = -3,
        Opaque = -1,
        Rgba8888 = 1,
        Rgb565 = 4
    }

    public sealed class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            Clear = 0,
            Src = 1,
            Dst = 2,
            SrcOver = 3,
            SrcIn = 5,
            SrcAtop = 9,
            Multiply = 13
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; private set; }

        public PorterDuff.Mode Mode { get; private set; }
    }
}

namespace Android.Graphics
{
    public class Point : Java.Lang.Object
    {
        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }
    }
}
