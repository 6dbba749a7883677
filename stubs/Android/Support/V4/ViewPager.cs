// Stand-in for the Android Support V4 ViewPager and PagerAdapter (pages built through the
// adapter, one current page), SwipeRefreshLayout (pulled by the device's tap), DrawerLayout
// (closed drawers are invisible, as on Android) and NestedScrollView.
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
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        readonly ObserverList observers = new ObserverList();

        protected PagerAdapter()
        {
        }

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            throw new Java.Lang.NotImplementedException("Required method instantiateItem was not overridden");
        }

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            throw new Java.Lang.NotImplementedException("Required method destroyItem was not overridden");
        }

        public virtual int GetItemPosition(Java.Lang.Object @object)
        {
            return PositionUnchanged;
        }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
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
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        DataSetObserver observer;
        int current;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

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

        public int CurrentItem
        {
            get { return current; }
            set { SetCurrentItem(value, false); }
        }

        public int OffscreenPageLimit { get; set; }

        public int PageMargin { get; set; }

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
            foreach (IOnPageChangeListener listener in listeners.ToArray())
                listener.OnPageSelected(item);
            if (PageSelected != null)
                PageSelected(this, new PageSelectedEventArgs(item));
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener)
        {
            listeners.Add(listener);
        }

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener)
        {
            listeners.Remove(listener);
        }

        public void SetOnPageChangeListener(IOnPageChangeListener listener)
        {
            listeners.Clear();
            if (listener != null)
                listeners.Add(listener);
        }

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

        public interface IOnPageChangeListener : Android.Runtime.IJavaObject
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageScrollStateChanged(int state);
            void OnPageSelected(int position);
        }

        public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
            }

            public virtual void OnPageScrollStateChanged(int state)
            {
            }

            public virtual void OnPageSelected(int position)
            {
            }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }

        public class PageScrolledEventArgs : EventArgs
        {
            public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels)
            {
                Position = position;
                PositionOffset = positionOffset;
                PositionOffsetPixels = positionOffsetPixels;
            }

            public int Position { get; private set; }
            public float PositionOffset { get; private set; }
            public int PositionOffsetPixels { get; private set; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state)
            {
                State = state;
            }

            public int State { get; private set; }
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

        public void SetColorSchemeResources(params int[] colorResIds)
        {
        }

        public void SetColorSchemeColors(params int[] colors)
        {
        }

        public void SetProgressViewOffset(bool scale, int start, int end)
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

    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SmoothScrollTo(int x, int y)
        {
            ScrollTo(x, y);
        }

        public bool FullScroll(FocusSearchDirection direction)
        {
            return true;
        }
    }

    /// <summary>
    /// A layout whose children with a layout_gravity of start/left/end/right are drawers:
    /// invisible while closed, visible while open.
    /// </summary>
    public class DrawerLayout : ViewGroup
    {
        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

        public void AddDrawerListener(IDrawerListener listener)
        {
            listeners.Add(listener);
        }

        public void RemoveDrawerListener(IDrawerListener listener)
        {
            listeners.Remove(listener);
        }

        public void SetDrawerListener(IDrawerListener listener)
        {
            listeners.Clear();
            if (listener != null)
                listeners.Add(listener);
        }

        public void SetDrawerLockMode(int lockMode)
        {
        }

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

        public void OpenDrawer(Android.Views.View drawer)
        {
            if (drawer == null || drawer.Visibility == ViewStates.Visible)
                return;
            drawer.Visibility = ViewStates.Visible;
            foreach (IDrawerListener listener in listeners.ToArray())
                listener.OnDrawerOpened(drawer);
            if (DrawerOpened != null)
                DrawerOpened(this, new DrawerOpenedEventArgs(drawer));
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
            foreach (IDrawerListener listener in listeners.ToArray())
                listener.OnDrawerClosed(drawer);
            if (DrawerClosed != null)
                DrawerClosed(this, new DrawerClosedEventArgs(drawer));
        }

        public void CloseDrawers()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                if (IsDrawer(GetChildAt(i)))
                    CloseDrawer(GetChildAt(i));
            }
        }

        public interface IDrawerListener : Android.Runtime.IJavaObject
        {
            void OnDrawerClosed(Android.Views.View drawerView);
            void OnDrawerOpened(Android.Views.View drawerView);
            void OnDrawerSlide(Android.Views.View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(Android.Views.View drawerView)
            {
                DrawerView = drawerView;
            }

            public Android.Views.View DrawerView { get; private set; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(Android.Views.View drawerView)
            {
                DrawerView = drawerView;
            }

            public Android.Views.View DrawerView { get; private set; }
        }
    }
}
