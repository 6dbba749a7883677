// Stand-in for the Android Support Design library: TextInputLayout (its EditText, hint and
// error), TextInputEditText, FloatingActionButton, NavigationView (a menu of items the device
// can tap), Snackbar (shown like a toast), and the plain layout containers.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    public class TextInputLayout : LinearLayout
    {
        string error;

        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>The edit box inside the layout.</summary>
        public EditText EditText
        {
            get { return Android.App.Host.AllViews(this).OfType<EditText>().FirstOrDefault(); }
        }

        /// <summary>Setting an error turns the error on, as on Android.</summary>
        public string Error
        {
            get { return ErrorEnabled ? error : null; }
            set
            {
                error = value;
                if (!string.IsNullOrEmpty(value))
                    ErrorEnabled = true;
            }
        }

        public bool ErrorEnabled { get; set; }

        public string Hint { get; set; }

        public bool HintEnabled { get; set; }

        public bool HintAnimationEnabled { get; set; }

        public bool CounterEnabled { get; set; }

        public int CounterMaxLength { get; set; }

        public bool PasswordVisibilityToggleEnabled { get; set; }
    }

    public class TextInputEditText : Android.Support.V7.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void Show()
        {
            Visibility = ViewStates.Visible;
        }

        public void Hide()
        {
            Visibility = ViewStates.Gone;
        }

        public int Size { get; set; }
    }

    /// <summary>
    /// A side menu: a header view and the items of a menu; the device taps items by id.
    /// </summary>
    public class NavigationView : FrameLayout
    {
        readonly Android.Views.Menu menu;
        readonly LinearLayout headers;
        IOnNavigationItemSelectedListener listener;

        public NavigationView(Context context) : this(context, null)
        {
        }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            menu = new Android.Views.Menu(context);
            headers = new LinearLayout(context);
            AddView(headers);
            if (attrs != null)
            {
                int header = attrs.GetAttributeResourceValue("http://schemas.android.com/apk/res-auto", "headerLayout", 0);
                if (header != 0)
                    InflateHeaderView(header);
                int items = attrs.GetAttributeResourceValue("http://schemas.android.com/apk/res-auto", "menu", 0);
                if (items != 0)
                    InflateMenu(items);
            }
        }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public IMenu Menu
        {
            get { return menu; }
        }

        public int HeaderCount
        {
            get { return headers.ChildCount; }
        }

        public View GetHeaderView(int index)
        {
            return headers.GetChildAt(index);
        }

        public View InflateHeaderView(int res)
        {
            View header = LayoutInflater.From(Context).Inflate(res, headers, false);
            headers.AddView(header);
            return header;
        }

        public void AddHeaderView(View view)
        {
            headers.AddView(view);
        }

        public void InflateMenu(int resId)
        {
            new MenuInflater(Context).Inflate(resId, menu);
        }

        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener)
        {
            this.listener = listener;
        }

        public void SetCheckedItem(int id)
        {
            foreach (Android.Views.MenuItem item in menu.Items)
                item.SetChecked(item.ItemId == id);
        }

        internal IList<IMenuItem> VisibleItems
        {
            get { return menu.Items.Where(i => i.IsVisible).Cast<IMenuItem>().ToList(); }
        }

        internal void Select(IMenuItem item)
        {
            if (listener != null)
                listener.OnNavigationItemSelected(item);
            if (NavigationItemSelected != null)
                NavigationItemSelected(this, new NavigationItemSelectedEventArgs(true, item));
        }

        internal override IList<View> ListItems
        {
            get
            {
                return VisibleItems.Select(i => (View)new TextView(Context) { Id = i.ItemId, Text = i.TitleFormatted }).ToList();
            }
        }

        internal override void TapListItem(int n)
        {
            Select(VisibleItems[n]);
        }

        public interface IOnNavigationItemSelectedListener : Android.Runtime.IJavaObject
        {
            bool OnNavigationItemSelected(IMenuItem menuItem);
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }
            public IMenuItem MenuItem { get; private set; }
        }
    }

    /// <summary>
    /// A brief message at the bottom of the screen: shown like a toast.
    /// </summary>
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthShort = -1;
        public const int LengthLong = 0;
        public const int LengthIndefinite = -2;

        readonly string text;

        Snackbar(string text)
        {
            this.text = text;
        }

        public static Snackbar Make(View view, string text, int duration)
        {
            return new Snackbar(text);
        }

        public static Snackbar Make(View view, int resId, int duration)
        {
            return new Snackbar(view.Context.GetString(resId));
        }

        public Snackbar SetAction(string text, Action<View> clickHandler)
        {
            return this;
        }

        public void Show()
        {
            Android.App.Host.RunOnUiThread(delegate { Android.App.Host.Toast(text); });
        }

        public void Dismiss()
        {
        }
    }

    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }

        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context)
        {
        }

        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class CollapsingToolbarLayout : FrameLayout
    {
        public CollapsingToolbarLayout(Context context) : base(context)
        {
        }

        public CollapsingToolbarLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Title { get; set; }
    }
}
