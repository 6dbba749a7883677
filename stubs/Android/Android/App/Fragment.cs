// Stand-in for Mono.Android's Android.App.Fragment, DialogFragment, FragmentManager and
// FragmentTransaction, over the stand-in's fragment engine; what both fragment kinds have alike
// is in HostedFragment.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Fragment : HostedFragment
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Activity Activity
        {
            get { return Record.Activity; }
        }

        public FragmentManager FragmentManager
        {
            get { return Record.Activity == null ? null : Record.Activity.FragmentManager; }
        }

        public Fragment TargetFragment
        {
            get { return Record.TargetFragment as Fragment; }
        }

        public void SetTargetFragment(Fragment fragment, int requestCode)
        {
            Record.TargetFragment = fragment;
            Record.TargetRequestCode = requestCode;
        }

        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        internal override void ActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }
    }

    /// <summary>
    /// A fragment shown as a dialog: OnCreateDialog's dialog, holding OnCreateView's view;
    /// dismissing the dialog removes the fragment.
    /// </summary>
    public class DialogFragment : Fragment, IDialogInterfaceOnDismissListener, IDialogInterfaceOnCancelListener
    {
        readonly FragmentDialog shown = new FragmentDialog();

        public DialogFragment()
        {
            Cancelable = true;
            ShowsDialog = true;
        }

        public Dialog Dialog
        {
            get { return shown.Dialog; }
        }

        public bool Cancelable { get; set; }

        public bool ShowsDialog { get; set; }

        /// <summary>
        /// The style and theme are ignored in this stub, unlike Android, where they set the style
        /// and theme of the dialog that OnCreateDialog builds.
        /// </summary>
        public void SetStyle(int style, int theme)
        {
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity);
        }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!shown.Dismissing)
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
            if (shown.Dismiss() && IsAdded)
                FragmentManager.BeginTransaction().Remove(this).Commit();
        }

        internal override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle state)
        {
            View view = base.CreateView(inflater, null, state);
            if (!ShowsDialog)
                return view;
            shown.Create(OnCreateDialog(state), view, Cancelable, this, this);
            return null;
        }

        internal override void Started()
        {
            base.Started();
            shown.Started();
        }

        internal override void ViewDestroyed()
        {
            base.ViewDestroyed();
            shown.ViewDestroyed();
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
        /// <summary>
        /// The animations are ignored in this stub, unlike Android, which plays them as the
        /// transaction's fragments enter and exit.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) { return this; }
        /// <summary>
        /// Queues the transaction; it runs on the UI thread after the current work.
        /// </summary>
        public int Commit()
        {
            Host.QueueFragmentTransaction(engine, ops);
            // This stub always returns 0, unlike Android, which returns the back stack entry's
            // identifier, or a negative number when the transaction was not put on the back stack.
            return 0;
        }
    }
}
