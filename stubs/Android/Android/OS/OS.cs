// Stand-in for Mono.Android's Android.OS: Build, Environment, Handler and Looper (over the UI
// queue of the stand-in's Host), and the small types around them.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Base = 1,
        Honeycomb = 11,
        IceCreamSandwich = 14,
        JellyBean = 16,
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29
    }

    /// <summary>
    /// The device's build: an Android 9 phone.
    /// </summary>
    public static class Build
    {
        public static string Brand { get { return "StandIn"; } }
        public static string Device { get { return "standin"; } }
        public static string Serial { get { return "0000000000"; } }

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.P; } }
        }
    }

    /// <summary>
    /// Storage locations: the external storage is a folder inside the app's data folder.
    /// </summary>
    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory
        {
            get { return new Java.IO.File(Android.App.Host.ExternalStoragePath); }
        }
    }

    /// <summary>
    /// The message loop of a thread; here only the main (UI) one exists.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();

        Looper()
        {
        }

        public static Looper MainLooper
        {
            get { return main; }
        }
    }

    /// <summary>
    /// Posts work to the UI queue, now or after a delay.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            Android.App.Host.Post(action);
            return true;
        }

        public bool Post(Java.Lang.IRunnable runnable)
        {
            Android.App.Host.Post(runnable.Run);
            return true;
        }
    }

    /// <summary>
    /// A window token; views of one window share it.
    /// </summary>
    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    internal sealed class Binder : Java.Lang.Object, IBinder
    {
    }
}
