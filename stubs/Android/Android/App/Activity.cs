// Stand-in for Mono.Android's Android.App.Activity: one screen. The Host creates it from an
// Intent and runs its lifecycle; its content view is built from the app's layout XML; its
// options menu from the menu XML.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    internal enum ActivityState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed
    }

    public class Activity : ContextThemeWrapper
    {
        Window window;
        string title;
        FragmentManager fragmentManager;
        internal readonly List<FragmentEngine> FragmentEngines = new List<FragmentEngine>();
        internal ActivityState State;
        internal int RequestCode = -1;
        internal Activity ResultTo;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal IMenu OptionsMenu;
        internal bool MenuDirty;
        internal bool BuildingMenu;

        public Activity()
        {
            FragmentEngines.Add(new FragmentEngine(this));
        }

        /// <summary>
        /// Xamarin.Android uses this constructor to wrap an existing Java object; this stub ignores
        /// both arguments and only runs the parameterless constructor.
        /// </summary>
        protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : this()
        {
        }

        public Intent Intent { get; set; }

        public Application Application
        {
            get { return Host.Application; }
        }

        public bool IsFinishing { get; internal set; }

        public Window Window
        {
            get
            {
                if (window == null)
                    window = new Window(this);
                return window;
            }
        }

        public virtual IWindowManager WindowManager
        {
            get { return (IWindowManager)GetSystemService(WindowService); }
        }

        public LayoutInflater LayoutInflater
        {
            get { return LayoutInflater.From(this); }
        }

        public virtual MenuInflater MenuInflater
        {
            get { return new MenuInflater(this); }
        }

        public FragmentManager FragmentManager
        {
            get
            {
                if (fragmentManager == null)
                    fragmentManager = new FragmentManager(FragmentEngines[0]);
                return fragmentManager;
            }
        }

        public string Title
        {
            get
            {
                // With no title set, Android uses the activity's manifest label and falls back to
                // the application's label. This stub instead returns the [Activity] Label, which
                // is null when the attribute has no Label, or the class name when the attribute is
                // absent.
                if (title != null)
                    return title;
                ActivityAttribute attribute = (ActivityAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(ActivityAttribute));
                return attribute == null ? GetType().Name : attribute.Label;
            }
            set
            {
                title = value;
                OnTitleChanged(value);
            }
        }

        public void SetTitle(int titleId)
        {
            Title = GetString(titleId);
        }

        public void SetTitle(string value)
        {
            Title = value;
        }

        internal virtual void OnTitleChanged(string value)
        {
        }

        public ComponentName ComponentName
        {
            get { return new ComponentName(this, GetType()); }
        }

        public virtual void SetContentView(int layoutResID)
        {
            Window.SetContentView(layoutResID);
        }

        public virtual void SetContentView(View view)
        {
            Window.SetContentView(view);
        }

        public virtual void SetContentView(View view, ViewGroup.LayoutParams parameters)
        {
            view.LayoutParameters = parameters;
            Window.SetContentView(view);
        }

        public View FindViewById(int id)
        {
            return Window.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Window.FindViewById(id);
        }

        public void RunOnUiThread(Action action)
        {
            Host.RunOnUiThread(action);
        }

        public void RunOnUiThread(Java.Lang.IRunnable action)
        {
            Host.RunOnUiThread(action.Run);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            Host.StartActivity(this, intent, requestCode, this);
        }

        public void StartActivityForResult(Type activityType, int requestCode)
        {
            StartActivityForResult(new Intent(this, activityType), requestCode);
        }

        public void SetResult(Result resultCode)
        {
            ResultCode = resultCode;
            ResultData = null;
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            Host.Finish(this);
        }

        public void FinishAffinity()
        {
            Host.FinishAffinity(this);
        }

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Host.RequestPermissions(this, permissions, requestCode);
        }

        public virtual void InvalidateOptionsMenu()
        {
            Host.InvalidateOptionsMenu(this);
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void OnAttachedToWindow()
        {
        }

        /// <summary>
        /// Tells the application's lifecycle callbacks of a step of this activity.
        /// </summary>
        void DispatchToApplication(Action<Application.IActivityLifecycleCallbacks> call)
        {
            Application app = Host.Application;
            if (app != null)
                app.Dispatch(call);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            DispatchToApplication(c => c.OnActivityCreated(this, savedInstanceState));
        }

        protected virtual void OnStart()
        {
            DispatchToApplication(c => c.OnActivityStarted(this));
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
            DispatchToApplication(c => c.OnActivityResumed(this));
        }

        protected virtual void OnPause()
        {
            DispatchToApplication(c => c.OnActivityPaused(this));
        }

        protected virtual void OnStop()
        {
            DispatchToApplication(c => c.OnActivityStopped(this));
        }

        protected virtual void OnDestroy()
        {
            DispatchToApplication(c => c.OnActivityDestroyed(this));
        }

        /// <summary>
        /// Android's base method also stores the view hierarchy and fragment state in outState.
        /// This stub writes nothing to it and only tells the application's lifecycle callbacks.
        /// </summary>
        protected virtual void OnSaveInstanceState(Bundle outState)
        {
            DispatchToApplication(c => c.OnActivitySaveInstanceState(this, outState));
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        /// <summary>
        /// A result from an activity this one started for a result (and, from a fragment's
        /// request, handed on to the fragments).
        /// </summary>
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            foreach (FragmentEngine engine in FragmentEngines)
                engine.DispatchActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// The up button of the action bar: the Home item goes to OnOptionsItemSelected.
        /// </summary>
        internal virtual void NavigateUp()
        {
            OnOptionsItemSelected(new Menu(this).Add(0, Android.Resource.Id.Home, 0, "Up"));
        }

        // The Host's entry points into the protected lifecycle.

        internal void PerformCreate(Bundle state)
        {
            State = ActivityState.Created;
            OnCreate(state);
            foreach (FragmentEngine engine in FragmentEngines)
                engine.DispatchActivityCreated();
        }

        internal void PerformStart(bool restart)
        {
            if (restart)
                OnRestart();
            State = ActivityState.Started;
            OnStart();
            foreach (FragmentEngine engine in FragmentEngines)
                engine.MoveTo(FragmentEngine.Started);
        }

        internal void PerformResume()
        {
            State = ActivityState.Resumed;
            OnResume();
            foreach (FragmentEngine engine in FragmentEngines)
                engine.MoveTo(FragmentEngine.Resumed);
        }

        internal void PerformPause()
        {
            foreach (FragmentEngine engine in FragmentEngines)
                engine.MoveTo(FragmentEngine.Started);
            State = ActivityState.Paused;
            OnPause();
        }

        internal void PerformSaveState()
        {
            OnSaveInstanceState(new Bundle());
        }

        internal void PerformStop()
        {
            foreach (FragmentEngine engine in FragmentEngines)
                engine.MoveTo(FragmentEngine.Created);
            State = ActivityState.Stopped;
            OnStop();
        }

        internal void PerformDestroy()
        {
            foreach (FragmentEngine engine in FragmentEngines)
                engine.MoveTo(FragmentEngine.Gone);
            State = ActivityState.Destroyed;
            foreach (Dialog dialog in new List<Dialog>(Host.Dialogs))
            {
                if (dialog.Context == this)
                    dialog.Dismiss();
            }
            OnDestroy();
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        internal void PerformNewIntent(Intent intent)
        {
            OnNewIntent(intent);
        }

        /// <summary>
        /// Builds the options menu afresh.
        /// </summary>
        internal void BuildOptionsMenu()
        {
            MenuDirty = false;
            BuildingMenu = true;
            try
            {
                Menu menu = new Menu(this);
                if (!OnCreateOptionsMenu(menu))
                {
                    OptionsMenu = null;
                    return;
                }
                OnPrepareOptionsMenu(menu);
                OptionsMenu = menu;
            }
            finally
            {
                BuildingMenu = false;
            }
        }
    }
}

namespace Android.Views
{
    /// <summary>
    /// A context with a theme (the theme is not interpreted).
    /// </summary>
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper()
        {
        }

        public ContextThemeWrapper(Android.Content.Context baseContext, int themeResId) : base(baseContext)
        {
        }

        protected ContextThemeWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
