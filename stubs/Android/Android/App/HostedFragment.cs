// The stand-in's own base of Android.App.Fragment and Android.Support.V4.App.Fragment (not an
// Android type): the members both fragment kinds have alike, over the fragment engine's record,
// and the dialog of their DialogFragments. Only the stand-in derives from it.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Gives both fragment kinds one set of members over a FragmentRecord that the fragment engine
    /// fills. The engine drives the lifecycle through the explicit IHostedFragment Perform methods,
    /// which call the empty On... virtuals either directly or through the internal CreateView,
    /// Started, Stopped and ViewDestroyed hooks. StartActivityForResult registers the fragment
    /// under its request code, so the result returns through ActivityResult. FragmentDialog's
    /// Dismissing flag keeps a dialog from being shown again once its dismissal has begun.
    /// </summary>
    public abstract class HostedFragment : Java.Lang.Object, IHostedFragment
    {
        internal readonly FragmentRecord Record = new FragmentRecord();

        internal HostedFragment()
        {
        }

        internal HostedFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        FragmentRecord IHostedFragment.Record
        {
            get { return Record; }
        }

        public Context Context
        {
            get { return Record.Activity; }
        }

        public Resources Resources
        {
            get { return Host.AppResources; }
        }

        public Bundle Arguments
        {
            get { return Record.Arguments; }
            set { Record.Arguments = value; }
        }

        public View View
        {
            get { return Record.View; }
        }

        public string Tag
        {
            get { return Record.Tag; }
        }

        public int Id
        {
            get { return Record.ContainerId; }
        }

        public bool IsAdded
        {
            get { return Record.Added && Record.Activity != null; }
        }

        public bool RetainInstance
        {
            get { return Record.RetainInstance; }
            set { Record.RetainInstance = value; }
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
            Record.Activity.StartActivity(intent);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Record.Engine.RegisterResultTarget(requestCode, this);
            Record.Activity.StartActivityForResult(intent, requestCode);
        }

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Host.RequestPermissions(Record.Activity, permissions, requestCode, this);
        }

        public virtual void OnAttach(Activity activity)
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

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        /// <summary>
        /// Hands an activity result to the fragment kind's own OnActivityResult.
        /// </summary>
        internal abstract void ActivityResult(int requestCode, Result resultCode, Intent data);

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

        void IHostedFragment.PerformAttach(Activity activity)
        {
            OnAttach(activity);
            // Both overloads are always called here. On Android, the base OnAttach(Context) calls
            // OnAttach(Activity), so an override that skips base stops that call there, but not in
            // this stub.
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
        void IHostedFragment.PerformActivityResult(int requestCode, Result resultCode, Intent data) { ActivityResult(requestCode, resultCode, data); }
        void IHostedFragment.PerformRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { OnRequestPermissionsResult(requestCode, permissions, grantResults); }
    }

    /// <summary>
    /// A DialogFragment's dialog (either fragment kind): made around the fragment's view, shown
    /// when the fragment starts, dismissed when its view goes.
    /// </summary>
    internal sealed class FragmentDialog
    {
        public Dialog Dialog;
        public bool Dismissing;

        /// <summary>
        /// Takes the dialog OnCreateDialog made, with the fragment's view as its content and the
        /// fragment listening for its dismissal and cancel.
        /// </summary>
        public void Create(Dialog dialog, View view, bool cancelable, IDialogInterfaceOnDismissListener dismissListener, IDialogInterfaceOnCancelListener cancelListener)
        {
            Dialog = dialog;
            if (view != null)
                dialog.SetContentView(view);
            dialog.SetCancelable(cancelable);
            dialog.SetOnDismissListener(dismissListener);
            dialog.SetOnCancelListener(cancelListener);
        }

        public void Started()
        {
            if (Dialog != null && !Dismissing)
                Dialog.Show();
        }

        public void ViewDestroyed()
        {
            if (Dialog != null)
            {
                Dismissing = true;
                Dialog.Dismiss();
                Dialog = null;
            }
        }

        /// <summary>
        /// Dismisses the dialog; false when it was already going (the fragment is then left).
        /// </summary>
        public bool Dismiss()
        {
            if (Dismissing)
                return false;
            Dismissing = true;
            if (Dialog != null)
                Dialog.Dismiss();
            return true;
        }
    }
}
