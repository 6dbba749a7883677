// Stand-in for Mono.Android's Android.Content.Context and ContextWrapper: the app's access to
// its resources, preferences, system services, activities and broadcasts, all served by the
// stand-in's Host.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    /// <summary>
    /// The app's environment. Every context of the one app shares the same resources,
    /// preferences and services.
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string SearchService = "search";
        public const string TelephonyService = "phone";
        public const string WindowService = "window";
        protected Context()
        {
        }

        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Context ApplicationContext
        {
            get { return Host.Application; }
        }

        public virtual Resources Resources
        {
            get { return Host.AppResources; }
        }

        public virtual Resources.Theme Theme
        {
            get { return new Resources.Theme(); }
        }

        public virtual AssetManager Assets
        {
            get { return new AssetManager(); }
        }

        public virtual ContentResolver ContentResolver
        {
            get { return new ContentResolver(); }
        }

        public virtual string PackageName
        {
            get { return Host.Manifest.PackageName; }
        }

        public virtual PackageManager PackageManager
        {
            get { return new PackageManager(); }
        }

        public virtual Java.IO.File CacheDir
        {
            get { return Dir(Path.Combine(Host.DataPath, "cache")); }
        }

        static Java.IO.File Dir(string path)
        {
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            return Resources.GetString(resId, formatArgs);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return Host.GetSystemService(name, this);
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Open(name);
        }

        public virtual void StartActivity(Intent intent)
        {
            Host.StartActivity(this, intent, -1, null);
        }

        public virtual void StartActivity(Intent intent, Android.OS.Bundle options)
        {
            StartActivity(intent);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        /// <summary>
        /// Delivers the broadcast to its receiver on the UI thread once the caller's work there
        /// is done, as Android does.
        /// </summary>
        public virtual void SendBroadcast(Intent intent)
        {
            Host.Post(delegate { Host.DeliverBroadcast(intent); });
        }

        public virtual Permission CheckSelfPermission(string permission)
        {
            return Host.IsGranted(permission) ? Permission.Granted : Permission.Denied;
        }
    }

    /// <summary>
    /// A context that hands everything to the app's shared context (there is only one app).
    /// </summary>
    public class ContextWrapper : Context
    {
        readonly Context baseContext;

        public ContextWrapper(Context baseContext)
        {
            this.baseContext = baseContext;
        }

        protected ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public enum FileCreationMode
    {
        Private = 0,
        WorldReadable = 1,
        WorldWriteable = 2,
        Append = 32768,
        MultiProcess = 4
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        MultipleTask = 0x08000000,
        ClearTop = 0x04000000,
        ForwardResult = 0x02000000,
        ClearTask = 0x00008000,
        ReorderToFront = 0x00020000,
        NoAnimation = 0x00010000,
        ClearWhenTaskReset = 0x00080000,
        GrantReadUriPermission = 0x00000001
    }

    /// <summary>
    /// Names an activity, receiver or service class.
    /// </summary>
    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type)
        {
            Type = type;
            PackageName = context == null ? null : context.PackageName;
            ClassName = type.FullName;
        }

        public ComponentName(string packageName, string className)
        {
            PackageName = packageName;
            ClassName = className;
        }

        internal Type Type { get; private set; }

        public string PackageName { get; private set; }

        public string ClassName { get; private set; }
    }

    /// <summary>
    /// Content resolver: only its identity is used (for Settings.Secure).
    /// </summary>
    public class ContentResolver : Java.Lang.Object
    {
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException()
        {
        }

        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A dialog, as the button and click callbacks see it.
    /// </summary>
    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    /// <summary>
    /// The button constants of a dialog (which button was pressed).
    /// </summary>
    public static class DialogInterface
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;
    }

    /// <summary>
    /// Arguments of a dialog button or list item click.
    /// </summary>
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }
}
