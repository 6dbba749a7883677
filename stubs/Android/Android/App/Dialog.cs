// Stand-in for Mono.Android's Android.App.Dialog, AlertDialog (+ Builder), ProgressDialog and
// DatePickerDialog. A shown dialog is on the Host's list for the device's screen; its buttons
// are real Button views, so pressing one runs the app's handler and dismisses the dialog.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        readonly Context context;
        Window window;
        bool created;
        bool showing;
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnCancelListener cancelListener;

        public Dialog(Context context)
        {
            this.context = context;
            Cancelable = true;
        }

        /// <summary>
        /// This stub ignores themeResId, while Android applies that theme to the dialog's window.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context)
        {
        }

        /// <summary>
        /// In Xamarin.Android this constructor wraps an existing Java dialog whose context comes
        /// from that object. This stub ignores both arguments and takes Host.CurrentActivity as the
        /// context.
        /// </summary>
        protected Dialog(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            context = Host.CurrentActivity;
            Cancelable = true;
        }

        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;
        public Context Context
        {
            get { return context; }
        }

        public Window Window
        {
            get
            {
                if (window == null)
                    window = new Window(context);
                return window;
            }
        }

        public bool IsShowing
        {
            get { return showing; }
        }

        internal bool Cancelable { get; private set; }

        /// <summary>The title shown (null when none).</summary>
        internal string TitleText { get; set; }

        public LayoutInflater LayoutInflater
        {
            get { return LayoutInflater.From(context); }
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public virtual void SetTitle(string title)
        {
            TitleText = title;
        }

        public virtual void SetTitle(int titleId)
        {
            SetTitle(context.GetString(titleId));
        }

        public void SetContentView(int layoutResID)
        {
            Window.SetContentView(layoutResID);
        }

        public void SetContentView(View view)
        {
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

        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener)
        {
            dismissListener = listener;
        }

        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
        {
            cancelListener = listener;
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        public void Create()
        {
            EnsureCreated();
        }

        internal void EnsureCreated()
        {
            if (created)
                return;
            created = true;
            OnCreate(null);
        }

        public virtual void Show()
        {
            Host.RunOnUiThread(delegate
            {
                if (showing)
                    return;
                EnsureCreated();
                showing = true;
                OnStart();
                Window.Attach();
                Host.DialogShown(this);
            });
        }

        public virtual void Dismiss()
        {
            Host.RunOnUiThread(delegate
            {
                if (!showing)
                    return;
                showing = false;
                Host.DialogDismissed(this);
                Window.Detach();
                OnStop();
                if (dismissListener != null)
                    dismissListener.OnDismiss(this);
                if (DismissEvent != null)
                    DismissEvent(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Android's Hide only makes the window invisible, with no dismiss listener or
        /// DismissEvent. This stub fully dismisses the dialog, so both run and the dialog leaves
        /// the Host's list.
        /// </summary>
        public void Hide()
        {
            Dismiss();
        }

        /// <summary>
        /// Android sends its cancel message only once until the dialog is shown again. This stub
        /// runs the cancel listener and CancelEvent on every call, even for a dialog that is not
        /// showing, before Dismiss.
        /// </summary>
        public virtual void Cancel()
        {
            if (cancelListener != null)
                cancelListener.OnCancel(this);
            if (CancelEvent != null)
                CancelEvent(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>
        /// The back key on a dialog cancels it when it is cancelable.
        /// </summary>
        public virtual void OnBackPressed()
        {
            if (Cancelable)
                Cancel();
        }

        /// <summary>The message shown (alert dialogs), or null.</summary>
        internal virtual string MessageText
        {
            get { return null; }
        }

        /// <summary>The buttons, in the order positive, negative, neutral (alert dialogs).</summary>
        internal virtual IList<Button> Buttons
        {
            get { return new Button[0]; }
        }

        /// <summary>The list of items to choose from (alert dialogs), or null.</summary>
        internal virtual ListView ItemList
        {
            get { return null; }
        }
    }

    /// <summary>
    /// What an alert dialog shows: title, message, custom view, items and up to three buttons.
    /// Shared by Android.App.AlertDialog and the AppCompat one.
    /// </summary>
    internal sealed class AlertController
    {
        readonly Dialog dialog;
        readonly Button[] buttons = new Button[3];
        ListView items;

        public AlertController(Dialog dialog)
        {
            this.dialog = dialog;
        }

        public string Message;
        public View CustomTitle;
        public View View;
        public string[] ItemTexts;
        public int CheckedItem = -1;
        public bool SingleChoice;
        public EventHandler<DialogClickEventArgs> ItemHandler;

        static int Index(int whichButton)
        {
            switch (whichButton)
            {
                case DialogInterface.ButtonPositive: return 0;
                case DialogInterface.ButtonNegative: return 1;
                default: return 2;
            }
        }

        /// <summary>
        /// A button runs its handler with the dialog and its "which", then the dialog goes.
        /// </summary>
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            Button button = new Button(dialog.Context);
            button.Id = whichButton == DialogInterface.ButtonPositive ? Android.Resource.Id.Button1 : whichButton == DialogInterface.ButtonNegative ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3;
            button.Text = text;
            button.Click += delegate
            {
                if (handler != null)
                    handler(dialog, new DialogClickEventArgs(whichButton));
                dialog.Dismiss();
            };
            buttons[Index(whichButton)] = button;
        }

        public IList<Button> Buttons
        {
            get
            {
                List<Button> list = new List<Button>();
                foreach (Button button in buttons)
                {
                    if (button != null)
                        list.Add(button);
                }
                return list;
            }
        }

        /// <summary>
        /// Puts the custom title and view into the dialog's window and builds the item list.
        /// </summary>
        public void Install()
        {
            // Android lays the title, message and buttons out in the alert's own layout. This stub
            // puts only the custom title, custom view and item list into the window, and returns
            // early when all three are null. The title, message and buttons are reachable only
            // through TitleText, MessageText and Buttons.
            if (View == null && CustomTitle == null && ItemTexts == null)
                return;
            LinearLayout content = new LinearLayout(dialog.Context);
            content.Orientation = Orientation.Vertical;
            if (CustomTitle != null)
                content.AddView(Detached(CustomTitle));
            if (View != null)
                content.AddView(Detached(View));
            if (ItemTexts != null)
                content.AddView(ItemList);
            dialog.Window.SetContentView(content);
        }

        static View Detached(View view)
        {
            ViewGroup parent = view.Parent as ViewGroup;
            if (parent != null)
                parent.RemoveView(view);
            return view;
        }

        public ListView ItemList
        {
            get
            {
                if (ItemTexts == null)
                    return null;
                if (items == null)
                {
                    items = new ListView(dialog.Context);
                    items.Adapter = new ArrayAdapter<string>(dialog.Context, Android.Resource.Layout.SimpleListItem1, ItemTexts);
                    if (SingleChoice)
                    {
                        items.ChoiceMode = ChoiceMode.Single;
                        if (CheckedItem >= 0)
                            items.SetItemChecked(CheckedItem, true);
                    }
                    items.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
                    {
                        if (SingleChoice)
                        {
                            items.SetItemChecked(e.Position, true);
                            CheckedItem = e.Position;
                        }
                        if (ItemHandler != null)
                            ItemHandler(dialog, new DialogClickEventArgs(e.Position));
                        if (!SingleChoice)
                            dialog.Dismiss();
                    };
                }
                return items;
            }
        }

        internal static EventHandler<DialogClickEventArgs> Handler(IDialogInterfaceOnClickListener listener)
        {
            if (listener == null)
                return null;
            return delegate (object sender, DialogClickEventArgs e) { listener.OnClick((IDialogInterface)sender, e.Which); };
        }
    }

    public class AlertDialog : Dialog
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

        internal AlertController Alert
        {
            get { return alert; }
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
            /// <summary>
            /// Android's Builder makes a new AlertDialog on each Create. This stub makes one dialog
            /// here, so every setter changes that same dialog and each Create or Show returns the
            /// same instance.
            /// </summary>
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

    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1
    }

    /// <summary>
    /// A dialog with a message and a progress indicator; while one shows, the Host counts the
    /// app as busy.
    /// </summary>
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
            Indeterminate = true;
        }

        public ProgressDialog(Context context, int theme) : base(context, theme)
        {
            Indeterminate = true;
        }

        public bool Indeterminate { get; set; }

        public int Max { get; set; }

        public int Progress { get; set; }

        /// <summary>
        /// This stub ignores the style, while Android switches between a spinner and a horizontal
        /// progress bar. Indeterminate, Max and Progress are likewise only stored and drive no
        /// view.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style)
        {
        }

        public static ProgressDialog Show(Context context, string title, string message)
        {
            return Show(context, title, message, true, false);
        }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            ProgressDialog dialog = new ProgressDialog(context);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.Indeterminate = indeterminate;
            dialog.SetCancelable(cancelable);
            dialog.Show();
            return dialog;
        }
    }

    /// <summary>
    /// A date chooser dialog: its DatePicker takes the date, OK reports it to the listener.
    /// </summary>
    public class DatePickerDialog : AlertDialog
    {
        readonly DatePicker picker;

        public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context, themeResId)
        {
            picker = new DatePicker(context);
            picker.UpdateDate(year, monthOfYear, dayOfMonth);
            SetView(picker);
            SetButton(DialogInterface.ButtonPositive, "OK", delegate
            {
                if (listener != null)
                    listener.OnDateSet(picker, picker.Year, picker.Month, picker.DayOfMonth);
            });
            SetButton(DialogInterface.ButtonNegative, "Cancel", null);
        }

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : this(context, 0, listener, year, monthOfYear, dayOfMonth)
        {
        }

        public DatePicker DatePicker
        {
            get { return picker; }
        }

        public interface IOnDateSetListener : Android.Runtime.IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }
}
