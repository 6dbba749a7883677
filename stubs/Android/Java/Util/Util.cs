// Stand-in for Mono.Android's java.util, java.security and java.net types the code names.
using System;

namespace Java.Util
{
    /// <summary>
    /// Stand-in for java.util.Calendar over the local clock.
    /// </summary>
    public class Calendar : Java.Lang.Object
    {
        public const int Year = 1;
        public const int Month = 2;
        public const int DayOfMonth = 5;
        public const int HourOfDay = 11;
        public const int Minute = 12;

        DateTime time;

        Calendar(DateTime time)
        {
            this.time = time;
        }

        public static Calendar Instance
        {
            get { return new Calendar(DateTime.Now); }
        }

        /// <summary>
        /// A field of the date; months count from 0, as in Java.
        /// </summary>
        public int Get(int field)
        {
            switch (field)
            {
                case Year: return time.Year;
                case Month: return time.Month - 1;
                case DayOfMonth: return time.Day;
                case HourOfDay: return time.Hour;
                case Minute: return time.Minute;
                default: return 0;
            }
        }

        public long TimeInMillis
        {
            get { return new DateTimeOffset(time).ToUnixTimeMilliseconds(); }
            set { time = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime; }
        }
    }
}

namespace Java.Security
{
    /// <summary>
    /// Stand-in for java.security.SecureRandom over .NET's cryptographic generator.
    /// </summary>
    public class SecureRandom : Java.Lang.Object
    {
        public SecureRandom()
        {
        }

        public SecureRandom(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public virtual void NextBytes(byte[] bytes)
        {
            System.Security.Cryptography.RandomNumberGenerator.Fill(bytes);
        }
    }
}

namespace Java.Net
{
    /// <summary>
    /// Stand-in for java.net.URL (the app only imports the namespace).
    /// </summary>
    public class URL : Java.Lang.Object
    {
        readonly string spec;

        public URL(string spec)
        {
            this.spec = spec;
        }

        public override string ToString()
        {
            return spec;
        }
    }
}
