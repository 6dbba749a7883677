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

        /// <summary>The activity whose action bar this toolbar is.</summary>
        internal Android.App.Activity ActionBarOwner { get; set; }

        public void SetTitle(int resId)
        {
            Title = Context.GetString(resId);
        }

        public void SetNavigationOnClickListener(View.IOnClickListener listener)
        {
            navigationListener = listener;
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
            return false;
        }
    }

    /// <summary>
    /// A search box: what the device types becomes the query (OnQueryTextChange) and is
    /// submitted (OnQueryTextSubmit). Typing expands it; back or up collapses it again.
    /// </summary>
    public class SearchView : LinearLayout
    {
        IOnQueryTextListener listener;
        string query = "";
        bool expanded;

        public SearchView(Context context) : base(context)
        {
        }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Query
        {
            get { return query; }
        }

        public bool SubmitButtonEnabled { get; set; }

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
            if (listener == null)
                return;
            listener.OnQueryTextChange(query);
            if (submit)
                listener.OnQueryTextSubmit(query);
        }

        /// <summary>
        /// Typing a query and pressing the search key.
        /// </summary>
        internal override bool TypeText(string text)
        {
            expanded = true;
            SetQuery(text, true);
            return true;
        }

        /// <summary>
        /// Collapses an expanded search box as Android does, clearing its query through the
        /// listener; false when it was not expanded.
        /// </summary>
        internal bool Collapse()
        {
            if (!expanded)
                return false;
            expanded = false;
            if (query.Length > 0)
                SetQuery("", false);
            return true;
        }

        public interface IOnQueryTextListener : Android.Runtime.IJavaObject
        {
            bool OnQueryTextChange(string newText);
            bool OnQueryTextSubmit(string query);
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
    }
}
