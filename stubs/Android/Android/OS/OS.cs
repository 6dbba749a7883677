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
        public static string Manufacturer { get { return "StandIn"; } }
        public static string Model { get { return "StandIn Phone"; } }
        public static string Brand { get { return "StandIn"; } }
        public static string Device { get { return "standin"; } }
        public static string Serial { get { return "0000000000"; } }

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.P; } }
            public static string Release { get { return "9"; } }
            public static int Sdk { get { return 28; } }
        }
    }

    /// <summary>
    /// Storage locations: the external storage is a folder inside the app's data folder.
    /// </summary>
    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public static string DirectoryPictures { get { return "Pictures"; } }
        public static string DirectoryDownloads { get { return "Download"; } }

        public static Java.IO.File ExternalStorageDirectory
        {
            get { return new Java.IO.File(Android.App.Host.ExternalStoragePath); }
        }

        public static string ExternalStorageState
        {
            get { return MediaMounted; }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            Java.IO.File dir = new Java.IO.File(Android.App.Host.ExternalStoragePath, type);
            System.IO.Directory.CreateDirectory(dir.AbsolutePath);
            return dir;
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

        public static Looper MyLooper()
        {
            return Android.App.Host.IsUiThread ? main : null;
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

        public bool PostDelayed(Action action, long delayMillis)
        {
            Android.App.Host.PostDelayed(action, delayMillis);
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis)
        {
            Android.App.Host.PostDelayed(runnable.Run, delayMillis);
            return true;
        }

        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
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

    public interface IParcelable : Android.Runtime.IJavaObject
    {
    }

    public class PowerManager : Java.Lang.Object
    {
    }
}
