// The stand-in's own host side (no Android counterpart): what Android's system server and the
// Zygote do for an app. It loads the app (its Resource class, resources folder and data folder),
// creates the [Application] class, starts the launcher activity, keeps the activity stack, the
// shown dialogs, toasts, notifications, alarms and the permission prompt, and runs the one UI
// thread's queue. The device stand-in (stubs/Device) drives everything through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// The host of the one app that runs in this process. All members are meant to be used from
    /// the UI thread (the thread that called Load and pumps the queue).
    /// </summary>
    public static partial class Host
    {
        static readonly List<Activity> activities = new List<Activity>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly List<string> toasts = new List<string>();
        static readonly List<Notification> notifications = new List<Notification>();
        static readonly List<string> errors = new List<string>();
        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

        /// <summary>The app's assembly (the one holding its [Application] class).</summary>
        public static Assembly AppAssembly { get; private set; }

        /// <summary>The folder holding layout/, menu/, values/ ... of the app.</summary>
        public static string ResourcesPath { get; private set; }

        /// <summary>The app's private data folder (preferences, granted permissions, files).</summary>
        public static string DataPath { get; private set; }

        /// <summary>The "external storage" of the device: a folder inside the data folder.</summary>
        public static string ExternalStoragePath
        {
            get { return DataPath == null ? Path.GetTempPath() : Path.Combine(DataPath, "external"); }
        }

        internal static ResourceTable Table { get; private set; }

        internal static Resources AppResources { get; private set; }

        public static Application Application { get; private set; }

        /// <summary>True when the app called Exit or its last activity finished.</summary>
        public static bool Exited { get; private set; }

        /// <summary>The activity stack, bottom first.</summary>
        public static IList<Activity> Activities
        {
            get { return activities.AsReadOnly(); }
        }

        /// <summary>The activity on top (the one on the screen), or null.</summary>
        public static Activity CurrentActivity
        {
            get { return activities.Count == 0 ? null : activities[activities.Count - 1]; }
        }

        /// <summary>Dialogs showing, oldest first.</summary>
        public static IList<Dialog> Dialogs
        {
            get { return dialogs.AsReadOnly(); }
        }

        /// <summary>The dialog on top, or null.</summary>
        public static Dialog CurrentDialog
        {
            get { return dialogs.Count == 0 ? null : dialogs[dialogs.Count - 1]; }
        }

        /// <summary>Every toast text shown so far.</summary>
        public static IList<string> Toasts
        {
            get { return toasts.AsReadOnly(); }
        }

        /// <summary>Notifications posted and not cancelled.</summary>
        public static IList<Notification> Notifications
        {
            get { return notifications.AsReadOnly(); }
        }

        /// <summary>Exceptions that escaped the app's code on the UI thread (the app "crashed").</summary>
        public static IList<string> Errors
        {
            get { return errors.AsReadOnly(); }
        }

        /// <summary>Raised when a toast is shown.</summary>
        public static event Action<string> ToastShown;

        /// <summary>Raised when a notification is posted.</summary>
        public static event Action<Notification> NotificationPosted;

        /// <summary>Raised when an exception escapes the app on the UI thread.</summary>
        public static event Action<Exception> Crashed;

        /// <summary>
        /// Loads the app: its assembly, the Resources folder beside it and its data folder. Every
        /// earlier state of the host is dropped.
        /// </summary>
        public static void Load(Assembly appAssembly, string dataPath)
        {
            Load(appAssembly, Path.Combine(Path.GetDirectoryName(appAssembly.Location), "Resources"), dataPath);
        }

        public static void Load(Assembly appAssembly, string resourcesPath, string dataPath)
        {
            ResetQueue();
            activities.Clear();
            dialogs.Clear();
            toasts.Clear();
            notifications.Clear();
            errors.Clear();
            services.Clear();
            ResetDevice();
            Exited = false;
            Application = null;
            AppResources = null;
            AppAssembly = appAssembly;
            ResourcesPath = resourcesPath;
            DataPath = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(DataPath);
            Directory.CreateDirectory(ExternalStoragePath);
            // As in Xamarin.Android, the "personal" folder of System.Environment is in the app's
            // files folder (.NET on Linux takes it as $HOME/Documents, when that folder exists).
            Directory.CreateDirectory(Path.Combine(DataPath, "files", "Documents"));
            System.Environment.SetEnvironmentVariable("HOME", Path.Combine(DataPath, "files"));
            Type resourceType = appAssembly.GetType(appAssembly.GetName().Name + ".Resource");
            Table = new ResourceTable(resourceType, resourcesPath);
            AppResources = new Resources(Table);
            LoadPermissions();
        }

        /// <summary>
        /// Creates the app's [Application] class and calls OnCreate, then starts the
        /// MainLauncher activity; runs the UI queue until idle.
        /// </summary>
        public static void Start()
        {
            RunOnUi(delegate
            {
                Type appType = AppAssembly.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
                Application app;
                if (appType == null)
                    app = new Application();
                else
                {
                    ConstructorInfo handleCtor = appType.GetConstructor(new Type[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) });
                    app = handleCtor != null
                        ? (Application)handleCtor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer })
                        : (Application)Activator.CreateInstance(appType);
                }
                Application = app;
                app.OnCreate();
                Type launcher = AppAssembly.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>() != null && t.GetCustomAttribute<ActivityAttribute>().MainLauncher);
                if (launcher == null)
                    throw new InvalidOperationException("The app has no [Activity(MainLauncher = true)].");
                Launch(app, new Intent(app, launcher), -1, null, null);
            });
            Pump();
        }

        /// <summary>
        /// The id, layout, string ... name of a resource id of the app (or "android:name" for
        /// Android's own), or null.
        /// </summary>
        public static string ResourceName(int id)
        {
            return Table == null ? null : Table.NameOf(id);
        }

        /// <summary>
        /// The value of the resource named kind/name (e.g. "id", "login_button"), or 0.
        /// </summary>
        public static int ResourceId(string kind, string name)
        {
            return Table == null ? 0 : Table.IdOf(kind, name);
        }

        internal static void Toast(string text)
        {
            toasts.Add(text);
            Action<string> handler = ToastShown;
            if (handler != null)
                handler(text);
        }

        internal static void Notify(Notification notification)
        {
            notifications.RemoveAll(n => n.Id == notification.Id && n.Tag == notification.Tag);
            notifications.Add(notification);
            Action<Notification> handler = NotificationPosted;
            if (handler != null)
                handler(notification);
        }

        internal static void CancelNotification(string tag, int id)
        {
            notifications.RemoveAll(n => n.Id == id && n.Tag == tag);
        }

        internal static void CancelAllNotifications()
        {
            notifications.Clear();
        }

        internal static void DialogShown(Dialog dialog)
        {
            dialogs.Remove(dialog);
            dialogs.Add(dialog);
        }

        internal static void DialogDismissed(Dialog dialog)
        {
            dialogs.Remove(dialog);
        }

        internal static void ReportError(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            errors.Add(e.ToString());
            Action<Exception> handler = Crashed;
            if (handler != null)
                handler(e);
        }

        /// <summary>
        /// The system service of that name, one instance per name.
        /// </summary>
        internal static Java.Lang.Object GetSystemService(string name, Context context)
        {
            if (name == Context.LayoutInflaterService)
                return LayoutInflater.From(context);
            Java.Lang.Object service;
            if (services.TryGetValue(name, out service))
                return service;
            switch (name)
            {
                case Context.ConnectivityService: service = new Android.Net.ConnectivityManager(); break;
                case Context.InputMethodService: service = new Android.Views.InputMethods.InputMethodManager(); break;
                case Context.NotificationService: service = new NotificationManager(); break;
                case Context.AlarmService: service = new AlarmManager(); break;
                case Context.SearchService: service = new SearchManager(); break;
                case Context.TelephonyService: service = new Android.Telephony.TelephonyManager(); break;
                case Context.WindowService: service = new WindowManagerImpl(); break;
                case Context.LocationService: service = new Android.Locations.LocationManager(); break;
                default: return null;
            }
            services[name] = service;
            return service;
        }

        /// <summary>
        /// Ends the app: finishes every activity and dismisses every dialog.
        /// </summary>
        public static void Exit()
        {
            foreach (Dialog dialog in dialogs.ToList())
                dialog.Dismiss();
            foreach (Activity activity in activities.ToList())
                activity.Finish();
            Exited = true;
        }
    }
}
