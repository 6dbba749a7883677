// Stand-in for Mono.Android's Android.Content.Res.Resources (and AssetManager): strings, colours
// and arrays from the app's Resources/values, display metrics of a fixed phone screen.
using System;
using System.Globalization;
using System.Text;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        readonly ResourceTable table;

        internal Resources(ResourceTable table)
        {
            this.table = table;
        }

        public static Resources System
        {
            // Returns the app's own resource table, unlike Android, whose Resources.System holds
            // only the platform's resources and none of the app's.
            get { return Android.App.Host.AppResources; }
        }

        public DisplayMetrics DisplayMetrics
        {
            get { return DisplayMetrics.Device(); }
        }

        public string GetString(int id)
        {
            return table.GetString(id);
        }

        /// <summary>
        /// The string resource as a Java format string (%s, %d, %1$s, %.2f ...) applied to args.
        /// </summary>
        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            return JavaFormat(table.GetString(id), formatArgs);
        }

        public string[] GetStringArray(int id)
        {
            return table.GetStringArray(id);
        }

        public Color GetColor(int id)
        {
            return new Color(table.GetColor(id));
        }

        public int GetColor(int id, Theme theme)
        {
            // The theme is ignored here, while Android resolves any theme attributes the colour
            // refers to through it.
            return table.GetColor(id);
        }

        /// <summary>
        /// Java's String.format for the conversions Android strings use.
        /// </summary>
        internal static string JavaFormat(string format, Java.Lang.Object[] args)
        {
            // Widths and every flag except ',' are ignored, %S is not upper-cased and the output
            // uses invariant digits; Java's String.format pads to the width, upper-cases %S and
            // follows the locale.
            StringBuilder sb = new StringBuilder();
            int next = 0;
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];
                if (c != '%' || i + 1 >= format.Length)
                {
                    sb.Append(c);
                    continue;
                }
                int j = i + 1;
                if (format[j] == '%')
                {
                    sb.Append('%');
                    i = j;
                    continue;
                }
                if (format[j] == 'n')
                {
                    sb.Append('\n');
                    i = j;
                    continue;
                }
                int start = j;
                while (j < format.Length && (char.IsDigit(format[j]) || format[j] == '$' || format[j] == '.' || format[j] == '-' || format[j] == ','))
                    j++;
                if (j >= format.Length)
                {
                    sb.Append(format, i, format.Length - i);
                    break;
                }
                string spec = format.Substring(start, j - start);
                char conversion = format[j];
                int index = next;
                int dollar = spec.IndexOf('$');
                if (dollar > 0)
                {
                    index = int.Parse(spec.Substring(0, dollar), CultureInfo.InvariantCulture) - 1;
                    spec = spec.Substring(dollar + 1);
                }
                else
                    next++;
                // A missing argument gives null here, which prints as 0 for %d and %f and as
                // "null" otherwise; Java throws MissingFormatArgumentException.
                object arg = args != null && index < args.Length ? Unwrap(args[index]) : null;
                int dot = spec.IndexOf('.');
                string precision = dot >= 0 ? spec.Substring(dot + 1) : null;
                string text;
                switch (char.ToLowerInvariant(conversion))
                {
                    case 'd':
                        text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(spec.Contains(",") ? "#,0" : "0", CultureInfo.InvariantCulture);
                        break;
                    case 'f':
                        text = Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString("F" + (precision ?? "6"), CultureInfo.InvariantCulture);
                        break;
                    default:
                        text = arg == null ? "null" : Convert.ToString(arg, CultureInfo.InvariantCulture);
                        break;
                }
                sb.Append(text);
                i = j;
            }
            return sb.ToString();
        }

        static object Unwrap(Java.Lang.Object value)
        {
            Java.Lang.Integer i = value as Java.Lang.Integer;
            if (i != null)
                return i.IntValue();
            Java.Lang.Number n = value as Java.Lang.Number;
            if (n != null)
                return n.DoubleValue();
            return value == null ? null : value.ToString();
        }

        public class Theme : Java.Lang.Object
        {
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException()
            {
            }

            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    /// <summary>
    /// The app's assets (fonts): nothing is read from them.
    /// </summary>
    public class AssetManager : Java.Lang.Object
    {
        public System.IO.Stream Open(string fileName)
        {
            throw new Java.IO.FileNotFoundException(fileName);
        }
    }
}
