// Stand-in for the Android Support V7 AppCompat library: AppCompatActivity with its support
// action bar (over a Toolbar), AppCompatDialog and AlertDialog (+ Builder, the same alert
// content as Android.App's), ActionBarDrawerToggle.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    using View = Android.Views.View;
    using Toolbar = Android.Support.V7.Widget.Toolbar;

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        ActionBar actionBar;

        public AppCompatActivity()
        {
        }

        /// <summary>The action bar, once a toolbar is set as it.</summary>
        public ActionBar SupportActionBar
        {
            get { return actionBar; }
        }

        public void SetSupportActionBar(Toolbar toolbar)
        {
            actionBar = toolbar == null ? null : new ActionBar(this, toolbar);
            if (toolbar != null)
            {
                toolbar.Title = Title;
                toolbar.ActionBarOwner = this;
            }
        }

        internal override void OnTitleChanged(string value)
        {
            if (actionBar != null)
                actionBar.Title = value;
        }

        /// <summary>
        /// Returns false without looking for a parent activity, unlike AppCompat, which navigates
        /// to the parent activity named in the manifest and returns true when it finds one.
        /// </summary>
        public virtual bool OnSupportNavigateUp()
        {
            return false;
        }

        /// <summary>
        /// The up button: the toolbar's own navigation listener if set, else the Home item.
        /// </summary>
        internal override void NavigateUp()
        {
            Toolbar toolbar = actionBar == null ? null : actionBar.Toolbar;
            if (toolbar != null && toolbar.NavigationClicked())
                return;
            if (!OnOptionsItemSelected(new Menu(this).Add(0, Android.Resource.Id.Home, 0, "Up")))
                OnSupportNavigateUp();
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        readonly Activity activity;
        readonly Toolbar toolbar;

        internal ActionBar(Activity activity, Toolbar toolbar)
        {
            this.activity = activity;
            this.toolbar = toolbar;
        }

        internal Toolbar Toolbar
        {
            get { return toolbar; }
        }

        internal bool HomeAsUp { get; private set; }

        public string Title
        {
            get { return toolbar.Title; }
            set { toolbar.Title = value; }
        }

        public bool IsShowing
        {
            get { return toolbar.Visibility == ViewStates.Visible; }
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            // Only records the flag, which NavigateUp does not consult, and puts no up arrow on
            // the toolbar, unlike AppCompat, which shows the navigation icon.
            HomeAsUp = showHomeAsUp;
        }

        public void Hide()
        {
            toolbar.Visibility = ViewStates.Gone;
        }

        public void Show()
        {
            toolbar.Visibility = ViewStates.Visible;
        }
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context) : base(context)
        {
        }

        public AppCompatDialog(Context context, int theme) : base(context, theme)
        {
        }
    }

    public class AlertDialog : AppCompatDialog
    {
        readonly AlertController alert;

        protected AlertDialog(Context context) : base(context)
        {
            alert = new AlertController(this);
        }

        protected AlertDialog(Context context, int themeResId) : base(context, themeResId)
        {
            alert = new AlertController(this);
        }

        public void SetMessage(string message)
        {
            alert.Message = message;
        }

        public void SetView(View view)
        {
            alert.View = view;
        }

        public void SetCustomTitle(View customTitleView)
        {
            alert.CustomTitle = customTitleView;
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            alert.SetButton(whichButton, text, handler);
        }

        public ListView ListView
        {
            get { return alert.ItemList; }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            alert.Install();
        }

        internal override string MessageText
        {
            get { return alert.Message; }
        }

        internal override IList<Button> Buttons
        {
            get { return alert.Buttons; }
        }

        internal override ListView ItemList
        {
            get { return alert.ItemList; }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                this.context = context;
                dialog = new AlertDialog(context);
            }

            public Builder(Context context, int themeResId)
            {
                this.context = context;
                dialog = new AlertDialog(context, themeResId);
            }

            public Context Context
            {
                get { return context; }
            }

            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetTitle(int titleId) { dialog.SetTitle(context.GetString(titleId)); return this; }
            public Builder SetTitle(Java.Lang.ICharSequence title) { dialog.SetTitle(title == null ? null : title.ToString()); return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) { dialog.alert.Message = message == null ? null : message.ToString(); return this; }
            public Builder SetMessage(string message) { dialog.alert.Message = message; return this; }
            public Builder SetMessage(int messageId) { dialog.alert.Message = context.GetString(messageId); return this; }
            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }
            public Builder SetView(View view) { dialog.alert.View = view; return this; }
            public Builder SetView(int layoutResId) { dialog.alert.View = LayoutInflater.From(context).Inflate(layoutResId, null); return this; }
            public Builder SetCustomTitle(View customTitleView) { dialog.alert.CustomTitle = customTitleView; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.alert.SetButton(DialogInterface.ButtonPositive, text, handler); return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetPositiveButton(context.GetString(textId), handler); }
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) { return SetPositiveButton(text, AlertController.Handler(listener)); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.alert.SetButton(DialogInterface.ButtonNegative, text, handler); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetNegativeButton(context.GetString(textId), handler); }
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) { return SetNegativeButton(text, AlertController.Handler(listener)); }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.alert.SetButton(DialogInterface.ButtonNeutral, text, handler); return this; }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetNeutralButton(context.GetString(textId), handler); }
            public Builder SetNeutralButton(string text, IDialogInterfaceOnClickListener listener) { return SetNeutralButton(text, AlertController.Handler(listener)); }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.alert.ItemTexts = items;
                dialog.alert.SingleChoice = true;
                dialog.alert.CheckedItem = checkedItem;
                dialog.alert.ItemHandler = handler;
                return this;
            }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, IDialogInterfaceOnClickListener listener)
            {
                return SetSingleChoiceItems(items, checkedItem, AlertController.Handler(listener));
            }

            public AlertDialog Create()
            {
                // Every call returns the one dialog made with the builder, so settings changed
                // after Create reach that dialog and a second Create gives no new one, unlike
                // AppCompat, where each create() builds a fresh AlertDialog from the builder's
                // settings.
                dialog.EnsureCreated();
                return dialog;
            }

            public AlertDialog Show()
            {
                AlertDialog created = Create();
                created.Show();
                return created;
            }
        }
    }
}
