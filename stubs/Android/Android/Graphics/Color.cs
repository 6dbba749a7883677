// Stand-in for Mono.Android's Android.Graphics.Color: an ARGB colour value.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public Color(byte r, byte g, byte b) : this(r, g, b, 255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public byte A { get { return (byte)(argb >> 24); } }
        public byte R { get { return (byte)(argb >> 16); } }
        public byte G { get { return (byte)(argb >> 8); } }
        public byte B { get { return (byte)argb; } }

        public int ToArgb()
        {
            return argb;
        }

        /// <summary>
        /// "#RRGGBB", "#AARRGGBB", "#RGB" or one of Android's colour names.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            string s = colorString.Trim();
            if (s.StartsWith("#", StringComparison.Ordinal))
            {
                string hex = s.Substring(1);
                // Three- and four-digit forms are accepted here, while Android's parseColor
                // rejects them with IllegalArgumentException.
                if (hex.Length == 3 || hex.Length == 4)
                {
                    string wide = "";
                    foreach (char c in hex)
                        wide += new string(c, 2);
                    hex = wide;
                }
                // Bad hex digits throw FormatException here, where Android throws
                // IllegalArgumentException.
                uint value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                if (hex.Length == 6)
                    value |= 0xff000000;
                return new Color(unchecked((int)value));
            }
            // Only these names are known; Android also accepts others, such as cyan, magenta,
            // yellow, lightgray and darkgray.
            switch (s.ToLowerInvariant())
            {
                case "black": return Black;
                case "white": return White;
                case "red": return Red;
                case "green": return Green;
                case "blue": return Blue;
                case "gray": case "grey": return Gray;
                case "transparent": return Transparent;
                default: throw new Java.Lang.IllegalArgumentException("Unknown color: " + colorString);
            }
        }

        public static Color Black { get { return new Color(unchecked((int)0xff000000)); } }
        public static Color White { get { return new Color(unchecked((int)0xffffffff)); } }
        public static Color Red { get { return new Color(unchecked((int)0xffff0000)); } }
        public static Color Green { get { return new Color(unchecked((int)0xff00ff00)); } }
        public static Color Blue { get { return new Color(unchecked((int)0xff0000ff)); } }
        public static Color Gray { get { return new Color(unchecked((int)0xff888888)); } }
        public static Color Transparent { get { return new Color(0); } }

        public static implicit operator int(Color color)
        {
            return color.argb;
        }

        public override string ToString()
        {
            return "#" + ((uint)argb).ToString("X8", CultureInfo.InvariantCulture);
        }
    }
}
