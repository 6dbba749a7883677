// Stand-in for the Android Support library's Android.Support.V4.App.Fragment, DialogFragment,
// FragmentManager and FragmentTransaction, over the stand-in's fragment engine (the same as
// Android.App fragments, with the support types).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object, IHostedFragment
    {
        readonly FragmentRecord record = new FragmentRecord();

        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        FragmentRecord IHostedFragment.Record
        {
            get { return record; }
        }

        public FragmentActivity Activity
        {
            get { return record.Activity as FragmentActivity; }
        }

        public Context Context
        {
            get { return record.Activity; }
        }

        public Resources Resources
        {
            get { return Host.AppResources; }
        }

        public Bundle Arguments
        {
            get { return record.Arguments; }
            set { record.Arguments = value; }
        }

        public View View
        {
            get { return record.View; }
        }

        public string Tag
        {
            get { return record.Tag; }
        }

        public int Id
        {
            get { return record.ContainerId; }
        }

        public bool IsAdded
        {
            get { return record.Added && record.Activity != null; }
        }

        public Android.Views.LayoutInflater LayoutInflater
        {
            get { return Android.Views.LayoutInflater.From(record.Activity); }
        }

        public bool RetainInstance
        {
            get { return record.RetainInstance; }
            set { record.RetainInstance = value; }
        }

        public FragmentManager FragmentManager
        {
            get { return Activity == null ? null : Activity.SupportFragmentManager; }
        }

        public Fragment TargetFragment
        {
            get { return record.TargetFragment as Fragment; }
        }

        public void SetTargetFragment(Fragment fragment, int requestCode)
        {
            record.TargetFragment = fragment;
            record.TargetRequestCode = requestCode;
        }

        public void SetHasOptionsMenu(bool hasMenu)
        {
            record.HasOptionsMenu = hasMenu;
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            return Resources.GetString(resId, formatArgs);
        }

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            record.Engine.RegisterResultTarget(requestCode, this);
            Activity.StartActivityForResult(intent, requestCode);
        }

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Host.RequestPermissions(Activity, permissions, requestCode, this);
        }

        public virtual void OnAttach(Android.App.Activity activity)
        {
        }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        internal virtual View CreateView(LayoutInflater inflater, ViewGroup container, Bundle state)
        {
            return OnCreateView(inflater, container, state);
        }

        internal virtual void Started()
        {
            OnStart();
        }

        internal virtual void Stopped()
        {
            OnStop();
        }

        internal virtual void ViewDestroyed()
        {
            OnDestroyView();
        }

        void IHostedFragment.PerformAttach(Android.App.Activity activity)
        {
            OnAttach(activity);
            OnAttach((Context)activity);
        }

        void IHostedFragment.PerformCreate(Bundle state) { OnCreate(state); }
        View IHostedFragment.PerformCreateView(LayoutInflater inflater, ViewGroup container, Bundle state) { return CreateView(inflater, container, state); }
        void IHostedFragment.PerformViewCreated(View view, Bundle state) { OnViewCreated(view, state); }
        void IHostedFragment.PerformActivityCreated(Bundle state) { OnActivityCreated(state); }
        void IHostedFragment.PerformStart() { Started(); }
        void IHostedFragment.PerformResume() { OnResume(); }
        void IHostedFragment.PerformPause() { OnPause(); }
        void IHostedFragment.PerformStop() { Stopped(); }
        void IHostedFragment.PerformDestroyView() { ViewDestroyed(); }
        void IHostedFragment.PerformDestroy() { OnDestroy(); }
        void IHostedFragment.PerformDetach() { OnDetach(); }
        void IHostedFragment.PerformCreateOptionsMenu(IMenu menu, MenuInflater inflater) { OnCreateOptionsMenu(menu, inflater); }
        bool IHostedFragment.PerformOptionsItemSelected(IMenuItem item) { return OnOptionsItemSelected(item); }
        void IHostedFragment.PerformActivityResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, (int)resultCode, data); }
        void IHostedFragment.PerformRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { OnRequestPermissionsResult(requestCode, permissions, grantResults); }
    }

    /// <summary>
    /// A fragment shown as a dialog: OnCreateDialog's dialog, holding OnCreateView's view;
    /// dismissing the dialog removes the fragment.
    /// </summary>
    public class DialogFragment : Fragment, IDialogInterfaceOnDismissListener, IDialogInterfaceOnCancelListener
    {
        Dialog dialog;
        bool dismissing;

        public DialogFragment()
        {
            Cancelable = true;
            ShowsDialog = true;
        }

        public Dialog Dialog
        {
            get { return dialog; }
        }

        public bool Cancelable { get; set; }

        public bool ShowsDialog { get; set; }

        internal int Theme;
        public void SetStyle(int style, int theme)
        {
            Theme = theme;
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity, Theme);
        }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!dismissing)
                Dismiss();
        }

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }

        public void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public int Show(FragmentTransaction transaction, string tag)
        {
            return transaction.Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            if (dismissing)
                return;
            dismissing = true;
            if (dialog != null)
                dialog.Dismiss();
            if (IsAdded)
                FragmentManager.BeginTransaction().Remove(this).Commit();
        }

        internal override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle state)
        {
            View view = base.CreateView(inflater, null, state);
            if (!ShowsDialog)
                return view;
            dialog = OnCreateDialog(state);
            if (view != null)
                dialog.SetContentView(view);
            dialog.SetCancelable(Cancelable);
            dialog.SetOnDismissListener(this);
            dialog.SetOnCancelListener(this);
            return null;
        }

        internal override void Started()
        {
            base.Started();
            if (dialog != null && !dismissing)
                dialog.Show();
        }

        internal override void ViewDestroyed()
        {
            base.ViewDestroyed();
            if (dialog != null)
            {
                dismissing = true;
                dialog.Dismiss();
                dialog = null;
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentEngine engine;

        internal FragmentManager(FragmentEngine engine)
        {
            this.engine = engine;
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(engine);
        }

        public Fragment FindFragmentByTag(string tag)
        {
            return engine.FindByTag(tag) as Fragment;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentEngine engine;
        readonly List<FragmentEngine.Op> ops = new List<FragmentEngine.Op>();
        internal FragmentTransaction(FragmentEngine engine)
        {
            this.engine = engine;
        }

        FragmentTransaction Op(FragmentEngine.OpKind kind, Fragment fragment, int containerId, string tag, bool replace)
        {
            ops.Add(new FragmentEngine.Op { Kind = kind, Fragment = fragment, ContainerId = containerId, Tag = tag, Replace = replace });
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) { return Op(FragmentEngine.OpKind.Add, fragment, containerViewId, null, false); }
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { return Op(FragmentEngine.OpKind.Add, fragment, containerViewId, tag, false); }
        public FragmentTransaction Add(Fragment fragment, string tag) { return Op(FragmentEngine.OpKind.Add, fragment, 0, tag, false); }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) { return Op(FragmentEngine.OpKind.Add, fragment, containerViewId, null, true); }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) { return Op(FragmentEngine.OpKind.Add, fragment, containerViewId, tag, true); }
        public FragmentTransaction Remove(Fragment fragment) { return Op(FragmentEngine.OpKind.Remove, fragment, 0, null, false); }
        public FragmentTransaction SetCustomAnimations(int enter, int exit) { return this; }
        /// <summary>
        /// Queues the transaction; it runs on the UI thread after the current work.
        /// </summary>
        public int Commit()
        {
            Host.QueueFragmentTransaction(engine, ops);
            return 0;
        }
    }
}
