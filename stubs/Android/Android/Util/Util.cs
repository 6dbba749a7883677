// Stand-in for Mono.Android's Android.Util: display metrics of a fixed phone screen (1080x1920,
// 420 dpi), Log to standard error, TypedValue and IAttributeSet.
using System;
using System.Globalization;

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        internal const float DeviceDensity = 2.625f;

        public DisplayMetrics()
        {
        }

        internal static DisplayMetrics Device()
        {
            DisplayMetrics metrics = new DisplayMetrics();
            metrics.SetToDevice();
            return metrics;
        }

        internal void SetToDevice()
        {
            WidthPixels = 1080;
            HeightPixels = 1920;
            Density = DeviceDensity;
            ScaledDensity = DeviceDensity;
            Xdpi = 420f;
            Ydpi = 420f;
        }

        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }
    }

    /// <summary>
    /// Log lines go to standard error (with the device's output they would clutter the screen).
    /// </summary>
    public static class Log
    {
        public static bool Enabled = false;

        static int Write(string level, string tag, string message)
        {
            if (Enabled)
                Console.Error.WriteLine(level + "/" + tag + ": " + message);
            // This always returns 0 and writes nothing unless Enabled is set, while Android's Log
            // methods always log and return the number of bytes written.
            return 0;
        }

        static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            try
            {
                return string.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch (FormatException)
            {
                // A bad format string gives the format and the arguments joined by spaces, where
                // string.Format itself would throw FormatException.
                return format + " " + string.Join(" ", args);
            }
        }

        public static int Error(string tag, string msg) { return Write("E", tag, msg); }
        public static int Error(string tag, string format, params object[] args) { return Write("E", tag, Format(format, args)); }
        public static int Error(string tag, Java.Lang.Throwable tr, string msg) { return Write("E", tag, msg + " " + tr); }
    }

    /// <summary>
    /// The attributes of a view's XML element.
    /// </summary>
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
        int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
        string IdAttribute { get; }
    }
}
