// Stand-in for the Android Support V7 widgets besides RecyclerView: Toolbar (title and
// navigation button), SearchView (query typed by the device), CardView and the AppCompat
// versions of the plain widgets.
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    public class Toolbar : ViewGroup
    {
        View.IOnClickListener navigationListener;
        EventHandler<NavigationClickEventArgs> navigationClick;
        Android.Views.Menu menu;

        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        /// <summary>The activity whose action bar this toolbar is.</summary>
        internal Android.App.Activity ActionBarOwner { get; set; }

        public IMenu Menu
        {
            get
            {
                if (menu == null)
                    menu = new Android.Views.Menu(Context);
                return menu;
            }
        }

        public event EventHandler<NavigationClickEventArgs> NavigationClick
        {
            add { navigationClick += value; }
            remove { navigationClick -= value; }
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void SetTitle(int resId)
        {
            Title = Context.GetString(resId);
        }

        public void SetNavigationOnClickListener(View.IOnClickListener listener)
        {
            navigationListener = listener;
        }

        public void SetNavigationIcon(int resId)
        {
        }

        public void SetNavigationIcon(Android.Graphics.Drawables.Drawable icon)
        {
        }

        public void SetTitleTextColor(Color color)
        {
        }

        public void InflateMenu(int resId)
        {
            new MenuInflater(Context).Inflate(resId, Menu);
        }

        /// <summary>
        /// The navigation button was pressed: true when a listener took it.
        /// </summary>
        internal bool NavigationClicked()
        {
            if (navigationListener != null)
            {
                navigationListener.OnClick(this);
                return true;
            }
            if (navigationClick != null)
            {
                navigationClick(this, new NavigationClickEventArgs(this));
                return true;
            }
            return false;
        }

        internal bool MenuItemClicked(IMenuItem item)
        {
            if (MenuItemClick == null)
                return false;
            MenuItemClickEventArgs args = new MenuItemClickEventArgs(true, item);
            MenuItemClick(this, args);
            return args.Handled;
        }

        public class NavigationClickEventArgs : EventArgs
        {
            public NavigationClickEventArgs(View view)
            {
                View = view;
            }

            public View View { get; private set; }
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }
            public IMenuItem Item { get; private set; }
        }
    }

    /// <summary>
    /// A search box: what the device types becomes the query (OnQueryTextChange); a typed
    /// line ending in a newline is also submitted (OnQueryTextSubmit).
    /// </summary>
    public class SearchView : LinearLayoutCompat
    {
        IOnQueryTextListener listener;
        string query = "";

        public SearchView(Context context) : base(context)
        {
        }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public event EventHandler<CloseEventArgs> Close;

        public string Query
        {
            get { return query; }
        }

        public string QueryHint { get; set; }

        public bool SubmitButtonEnabled { get; set; }

        public bool Iconified { get; set; }

        public int MaxWidth { get; set; }

        public void SetIconifiedByDefault(bool iconified)
        {
            Iconified = iconified;
        }

        public void SetSearchableInfo(Android.App.SearchableInfo searchable)
        {
        }

        public void SetOnQueryTextListener(IOnQueryTextListener listener)
        {
            this.listener = listener;
        }

        public void SetQuery(string value, bool submit)
        {
            query = value ?? "";
            bool handled = false;
            if (listener != null)
                handled = listener.OnQueryTextChange(query);
            if (QueryTextChange != null)
                QueryTextChange(this, new QueryTextChangeEventArgs(handled, query));
            if (!submit)
                return;
            if (listener != null)
                listener.OnQueryTextSubmit(query);
            if (QueryTextSubmit != null)
                QueryTextSubmit(this, new QueryTextSubmitEventArgs(false, query));
        }

        internal override bool TypeText(string text)
        {
            Iconified = false;
            bool submit = text.EndsWith("\n", StringComparison.Ordinal);
            SetQuery(text.TrimEnd('\n'), submit);
            return true;
        }

        public interface IOnQueryTextListener : Android.Runtime.IJavaObject
        {
            bool OnQueryTextChange(string newText);
            bool OnQueryTextSubmit(string query);
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText)
            {
                Handled = handled;
                NewText = newText;
            }

            public bool Handled { get; set; }
            public string NewText { get; private set; }
        }

        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query)
            {
                Handled = handled;
                Query = query;
            }

            public bool Handled { get; set; }
            public string Query { get; private set; }
        }

        public class CloseEventArgs : EventArgs
        {
            public CloseEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }

    public class LinearLayoutCompat : ViewGroup
    {
        public LinearLayoutCompat(Context context) : base(context)
        {
        }

        public LinearLayoutCompat(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }

        public CardView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public float CardElevation { get; set; }

        public float Radius { get; set; }

        public bool UseCompatPadding { get; set; }

        public void SetCardBackgroundColor(Color color)
        {
        }

        public void SetCardBackgroundColor(int color)
        {
        }
    }

    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context)
        {
        }

        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context)
        {
        }

        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context)
        {
        }

        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context) : base(context)
        {
        }

        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context) : base(context)
        {
        }

        public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatAutoCompleteTextView : AutoCompleteTextView
    {
        public AppCompatAutoCompleteTextView(Context context) : base(context)
        {
        }

        public AppCompatAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatSpinner : Spinner
    {
        public AppCompatSpinner(Context context) : base(context)
        {
        }

        public AppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context)
        {
        }

        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
