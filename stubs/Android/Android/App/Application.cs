// Stand-in for Mono.Android's Android.App.Application and the manifest attributes of
// Android.App ([Application], [Activity]) with the enums they take.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// The app's process-wide context; the Host creates the app's subclass first.
    /// </summary>
    public class Application : ContextWrapper
    {
        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application()
        {
        }

        protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The running app's context.
        /// </summary>
        public static Android.Content.Context Context
        {
            get { return Host.Application; }
        }

        public override Android.Content.Context ApplicationContext
        {
            get { return this; }
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            callbacks.Add(callback);
        }

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            callbacks.Remove(callback);
        }

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            foreach (IActivityLifecycleCallbacks callback in callbacks.ToArray())
                call(callback);
        }

        /// <summary>
        /// Told of every activity's lifecycle steps.
        /// </summary>
        public interface IActivityLifecycleCallbacks : Android.Runtime.IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    /// <summary>
    /// Xamarin.Android reads these attributes at build time to write the manifest. In this stub,
    /// Activity.Title reads ActivityAttribute.Label at run time as its fallback title.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Mcc = 1,
        Mnc = 2,
        Locale = 4,
        Touchscreen = 8,
        Keyboard = 16,
        KeyboardHidden = 32,
        Navigation = 64,
        Orientation = 128,
        ScreenLayout = 256,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}
