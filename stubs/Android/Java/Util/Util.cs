// Stand-in for Mono.Android's java.util, java.security and java.net types the code names.
using System;

namespace Java.Util
{
    /// <summary>
    /// Stand-in for java.util.Calendar over the local clock.
    /// </summary>
    public class Calendar : Java.Lang.Object
    {
        DateTime time;

        Calendar(DateTime time)
        {
            this.time = time;
        }

        public static Calendar Instance
        {
            get { return new Calendar(DateTime.Now); }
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
