// Stand-in for the Android Support V4 ViewPager and PagerAdapter (pages built through the
// adapter, one current page), SwipeRefreshLayout (pulled by the device's tap) and DrawerLayout
// (closed drawers are invisible, as on Android).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        readonly ObserverList observers = new ObserverList();

        protected PagerAdapter()
        {
        }

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");
        }

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            throw new Java.Lang.UnsupportedOperationException("Required method destroyItem was not overridden");
        }

        public virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual void NotifyDataSetChanged()
        {
            observers.Changed();
        }

        public virtual void RegisterDataSetObserver(DataSetObserver observer)
        {
            observers.Add(observer);
        }

        public virtual void UnregisterDataSetObserver(DataSetObserver observer)
        {
            observers.Remove(observer);
        }
    }

    /// <summary>
    /// Pages through the adapter's items; every page is built (InstantiateItem adds it).
    /// </summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        readonly List<Java.Lang.Object> pages = new List<Java.Lang.Object>();
        DataSetObserver observer;
        int current;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                if (adapter != null)
                {
                    adapter.UnregisterDataSetObserver(observer);
                    DestroyPages();
                }
                adapter = value;
                current = 0;
                if (value != null)
                {
                    if (observer == null)
                        observer = new ActionObserver(Rebuild);
                    value.RegisterDataSetObserver(observer);
                    BuildPages();
                }
            }
        }

        /// <summary>
        /// The page switches at once; smoothScroll is ignored, where Android animates the scroll
        /// when it is true.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            int count = adapter == null ? 0 : adapter.Count;
            if (count == 0)
                return;
            item = Math.Max(0, Math.Min(item, count - 1));
            if (item == current)
                return;
            current = item;
            if (adapter != null && item < pages.Count)
                adapter.SetPrimaryItem(this, item, pages[item]);
        }

        /// <summary>The page shown.</summary>
        internal int CurrentPage
        {
            get { return current; }
        }

        /// <summary>
        /// Instantiates every item at once, where Android's ViewPager keeps only the current page
        /// and the offscreen limit (one by default) on each side.
        /// </summary>
        void BuildPages()
        {
            adapter.StartUpdate(this);
            int count = adapter.Count;
            for (int i = 0; i < count; i++)
                pages.Add(adapter.InstantiateItem(this, i));
            if (count > 0)
                adapter.SetPrimaryItem(this, Math.Min(current, count - 1), pages[Math.Min(current, count - 1)]);
            adapter.FinishUpdate(this);
        }

        void DestroyPages()
        {
            adapter.StartUpdate(this);
            for (int i = pages.Count - 1; i >= 0; i--)
                adapter.DestroyItem(this, i, pages[i]);
            pages.Clear();
            adapter.FinishUpdate(this);
        }

        /// <summary>
        /// Destroys and rebuilds every page on any data change, where Android asks the adapter's
        /// GetItemPosition and keeps the pages it reports unchanged.
        /// </summary>
        void Rebuild()
        {
            DestroyPages();
            BuildPages();
            if (current >= adapter.Count)
                current = Math.Max(0, adapter.Count - 1);
        }

        /// <summary>The view of page position.</summary>
        internal Android.Views.View PageView(int position)
        {
            if (position < 0 || position >= pages.Count)
                return null;
            for (int i = 0; i < ChildCount; i++)
            {
                if (adapter.IsViewFromObject(GetChildAt(i), pages[position]))
                    return GetChildAt(i);
            }
            return null;
        }

        internal override IList<Android.Views.View> ListItems
        {
            get
            {
                List<Android.Views.View> items = new List<Android.Views.View>();
                for (int i = 0; i < pages.Count; i++)
                    items.Add(PageView(i));
                return items;
            }
        }

        internal override void TapListItem(int n)
        {
            SetCurrentItem(n, true);
        }
    }
}

namespace Android.Support.V4.Widget
{
    /// <summary>
    /// Pull-to-refresh: the device's tap on it pulls (Refreshing turns on, the listener runs).
    /// </summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        IOnRefreshListener listener;

        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler Refresh;

        public bool Refreshing { get; set; }

        public void SetOnRefreshListener(IOnRefreshListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Ignores the colors, which Android uses for the progress spinner.
        /// </summary>
        public void SetColorSchemeResources(params int[] colorResIds)
        {
        }

        public override bool PerformClick()
        {
            if (listener == null && Refresh == null)
                return base.PerformClick();
            Refreshing = true;
            if (listener != null)
                listener.OnRefresh();
            if (Refresh != null)
                Refresh(this, EventArgs.Empty);
            return true;
        }

        public interface IOnRefreshListener : Android.Runtime.IJavaObject
        {
            void OnRefresh();
        }
    }

    /// <summary>
    /// A layout whose children with a layout_gravity of start/left/end/right are drawers:
    /// invisible while closed, visible while open.
    /// </summary>
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Goes by the gravity name alone, so start is always the left drawer and end the right
        /// one, where Android resolves start and end by layout direction.
        /// </summary>
        internal static bool IsDrawer(Android.Views.View child)
        {
            string gravity = child.LayoutParameters == null ? null : child.LayoutParameters.GravityName;
            if (gravity == null)
                return false;
            return gravity.Contains("start") || gravity.Contains("left") || gravity.Contains("end") || gravity.Contains("right");
        }

        public override void AddView(Android.Views.View child, int index, ViewGroup.LayoutParams parameters)
        {
            base.AddView(child, index, parameters);
            if (IsDrawer(child))
                child.Visibility = ViewStates.Invisible;
        }

        Android.Views.View Drawer(int gravity)
        {
            bool end = gravity == (int)GravityFlags.End || gravity == (int)GravityFlags.Right;
            for (int i = 0; i < ChildCount; i++)
            {
                Android.Views.View child = GetChildAt(i);
                if (!IsDrawer(child))
                    continue;
                string name = child.LayoutParameters.GravityName;
                bool childEnd = name.Contains("end") || name.Contains("right");
                if (childEnd == end)
                    return child;
            }
            return null;
        }

        public bool IsDrawerOpen(int drawerGravity)
        {
            Android.Views.View drawer = Drawer(drawerGravity);
            return drawer != null && drawer.Visibility == ViewStates.Visible;
        }

        public bool IsDrawerOpen(Android.Views.View drawer)
        {
            return drawer.Visibility == ViewStates.Visible;
        }

        public void OpenDrawer(int gravity)
        {
            OpenDrawer(Drawer(gravity));
        }

        /// <summary>
        /// Opens at once with no slide animation, and a null view is ignored, where Android throws
        /// IllegalArgumentException for a gravity with no drawer or a view that is not a drawer.
        /// </summary>
        public void OpenDrawer(Android.Views.View drawer)
        {
            if (drawer == null || drawer.Visibility == ViewStates.Visible)
                return;
            drawer.Visibility = ViewStates.Visible;
        }

        public void CloseDrawer(int gravity)
        {
            CloseDrawer(Drawer(gravity));
        }

        public void CloseDrawer(Android.Views.View drawer)
        {
            if (drawer == null || drawer.Visibility != ViewStates.Visible)
                return;
            drawer.Visibility = ViewStates.Invisible;
        }

        public void CloseDrawers()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                if (IsDrawer(GetChildAt(i)))
                    CloseDrawer(GetChildAt(i));
            }
        }
    }
}
