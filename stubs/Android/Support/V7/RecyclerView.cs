// Stand-in for the Android Support V7 RecyclerView: every item is built through the adapter
// (OnCreateViewHolder / OnBindViewHolder, holders reused by view type as on Android) when the
// adapter is set or notified, so the items are on the screen; items map back to positions
// (GetChildPosition). Layout managers, decorations and scroll listeners are kept; after each
// layout the scroll listeners hear OnScrolled(0, 0), as on Android.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const int Horizontal = 0;
        public const int Vertical = 1;

        Adapter adapter;
        LayoutManager layout;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly Android.Widget.RebuildGuard rebuilding = new Android.Widget.RebuildGuard();
        bool scrollPosted;
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<View, ViewHolder> carried = new System.Runtime.CompilerServices.ConditionalWeakTable<View, ViewHolder>();

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public bool HasFixedSize { get; set; }

        public void SetAdapter(Adapter value)
        {
            if (adapter != null)
                adapter.Views.Remove(this);
            adapter = value;
            foreach (ViewHolder holder in holders)
                holder.Owner = null;
            holders.Clear();
            RemoveAllViews();
            if (value != null)
            {
                value.Views.Add(this);
                value.OnAttachedToRecyclerView(this);
            }
            Rebuild();
        }

        public Adapter GetAdapter()
        {
            return adapter;
        }

        public void SetLayoutManager(LayoutManager value)
        {
            layout = value;
            if (value != null)
                value.Recycler = this;
        }

        public LayoutManager GetLayoutManager()
        {
            return layout;
        }

        public void AddItemDecoration(ItemDecoration decor)
        {
            // Decorations are kept but never asked for offsets or drawn, unlike Android.
            decorations.Add(decor);
        }

        public void AddOnScrollListener(OnScrollListener listener)
        {
            scrollListeners.Add(listener);
        }

        /// <summary>
        /// Every item is laid out at once, so the list never scrolls any further.
        /// </summary>
        public override bool CanScrollVertically(int direction)
        {
            // Answers false in either direction even before any scroll, unlike Android, which
            // answers from the current scroll offset and range.
            return false;
        }

        public override bool CanScrollHorizontally(int direction)
        {
            return false;
        }

        public int ComputeVerticalScrollExtent()
        {
            // A fixed value equal to ComputeVerticalScrollRange, with offset 0, unlike Android,
            // which asks the layout manager.
            return 1920;
        }

        public int ComputeVerticalScrollOffset()
        {
            return 0;
        }

        public int ComputeVerticalScrollRange()
        {
            return 1920;
        }

        public void ScrollToPosition(int position)
        {
            // The position is ignored: nothing moves and listeners only hear OnScrolled(0, 0),
            // unlike Android, which hands the position to the layout manager.
            PostScrolled();
        }

        public void SmoothScrollToPosition(int position)
        {
            PostScrolled();
        }

        /// <summary>
        /// The adapter position of the item whose view child is, read from the holder the item
        /// view carries (as Android's layout params do), whichever list the view is in.
        /// </summary>
        public int GetChildPosition(View child)
        {
            ViewHolder holder;
            return carried.TryGetValue(child, out holder) ? holder.AdapterPosition : NoPosition;
        }

        internal int ItemCount
        {
            get { return holders.Count; }
        }

        /// <summary>
        /// Binds every item afresh (a change while binding binds again after it). Holders of
        /// the earlier pass are reused for items of the same view type.
        /// </summary>
        internal void Rebuild()
        {
            if (rebuilding.Run(Layout))
                PostScrolled();
        }

        void Layout()
        {
            Dictionary<int, Queue<ViewHolder>> pool = new Dictionary<int, Queue<ViewHolder>>();
            foreach (ViewHolder old in holders)
            {
                Queue<ViewHolder> queue;
                if (!pool.TryGetValue(old.ItemViewType, out queue))
                {
                    queue = new Queue<ViewHolder>();
                    pool[old.ItemViewType] = queue;
                }
                queue.Enqueue(old);
            }
            holders.Clear();
            RemoveAllViews();
            if (adapter == null)
                return;
            int count = adapter.ItemCount;
            for (int position = 0; position < count; position++)
            {
                int type = adapter.GetItemViewType(position);
                Queue<ViewHolder> queue;
                ViewHolder holder = pool.TryGetValue(type, out queue) && queue.Count > 0 ? queue.Dequeue() : null;
                if (holder == null)
                {
                    holder = adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                }
                holder.Owner = this;
                holder.AdapterPosition = position;
                holder.LayoutPosition = position;
                holder.ItemId = adapter.GetItemId(position);
                carried.AddOrUpdate(holder.ItemView, holder);
                // Binds through the two-argument overload directly, so an override of the payload
                // overload is never called, unlike Android, which binds through the payload
                // overload with an empty payload list.
                adapter.OnBindViewHolder(holder, position);
                ViewGroup oldParent = holder.ItemView.Parent as ViewGroup;
                if (oldParent != null)
                    oldParent.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
                holders.Add(holder);
            }
            foreach (Queue<ViewHolder> unused in pool.Values)
            {
                foreach (ViewHolder holder in unused)
                {
                    holder.Owner = null;
                    holder.AdapterPosition = NoPosition;
                    adapter.OnViewRecycled(holder);
                }
            }
        }

        void PostScrolled()
        {
            if (scrollPosted || scrollListeners.Count == 0)
                return;
            scrollPosted = true;
            Android.App.Host.Post(delegate
            {
                scrollPosted = false;
                foreach (OnScrollListener listener in scrollListeners.ToArray())
                    listener.OnScrolled(this, 0, 0);
            });
        }

        internal override IList<View> ListItems
        {
            get { return holders.Select(h => h.ItemView).ToList(); }
        }

        /// <summary>
        /// A tap on an item reaches the item view's click listener, else the first view inside
        /// it that has one.
        /// </summary>
        internal override void TapListItem(int n)
        {
            View target = Android.App.Host.AllViews(holders[n].ItemView).FirstOrDefault(v => v.HasOnClickListeners && v.IsShown);
            if (target != null)
                target.PerformClick();
        }

        internal override void HoldListItem(int n)
        {
            View target = Android.App.Host.AllViews(holders[n].ItemView).FirstOrDefault(v => v.HasOnLongClickListeners && v.IsShown);
            if (target != null)
                target.PerformLongClick();
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Views = new List<RecyclerView>();

            protected Adapter()
            {
            }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
            {
                OnBindViewHolder(holder, position);
            }

            public virtual int GetItemViewType(int position)
            {
                return 0;
            }

            public virtual long GetItemId(int position)
            {
                return NoId;
            }

            public bool HasStableIds { get; set; }

            public virtual void OnViewRecycled(ViewHolder holder)
            {
            }

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView)
            {
            }

            void Changed()
            {
                foreach (RecyclerView view in Views.ToArray())
                    view.Rebuild();
            }

            /// <summary>
            /// Each notification rebinds the whole list whatever positions it names, unlike
            /// Android, which rebinds only the changed range.
            /// </summary>
            public void NotifyDataSetChanged() { Changed(); }
            public void NotifyItemChanged(int position) { Changed(); }
            public void NotifyItemChanged(int position, Java.Lang.Object payload) { Changed(); }
            public void NotifyItemInserted(int position) { Changed(); }
            public void NotifyItemRemoved(int position) { Changed(); }
            public void NotifyItemRangeChanged(int positionStart, int itemCount) { Changed(); }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                if (itemView == null)
                    throw new Java.Lang.IllegalArgumentException("itemView may not be null");
                ItemView = itemView;
                AdapterPosition = NoPosition;
                LayoutPosition = NoPosition;
            }

            public View ItemView { get; private set; }

            internal RecyclerView Owner;

            public int AdapterPosition { get; internal set; }

            public int LayoutPosition { get; internal set; }

            public int Position
            {
                get { return LayoutPosition; }
            }

            public int ItemViewType { get; internal set; }

            public long ItemId { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView Recycler;

            public int ItemCount
            {
                get { return Recycler == null || Recycler.adapter == null ? 0 : Recycler.adapter.ItemCount; }
            }

            public int ChildCount
            {
                get { return Recycler == null ? 0 : Recycler.ChildCount; }
            }

            public View GetChildAt(int index)
            {
                return Recycler == null ? null : Recycler.GetChildAt(index);
            }

            public virtual void ScrollToPosition(int position)
            {
            }

            public virtual bool CanScrollVertically()
            {
                // Answers true, unlike Android's base layout manager, which answers false for both
                // directions until a subclass overrides it.
                return true;
            }

            public virtual bool CanScrollHorizontally()
            {
                return false;
            }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            protected OnScrollListener()
            {
            }

            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
            }

            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
            }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }

    /// <summary>
    /// Lays items out in a column (or row); every item counts as visible.
    /// </summary>
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            // Orientation and ReverseLayout are only stored: Layout adds items in adapter order
            // either way, unlike Android.
            ReverseLayout = reverseLayout;
        }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }

        public override bool CanScrollVertically()
        {
            return Orientation == Vertical;
        }

        public override bool CanScrollHorizontally()
        {
            return Orientation == Horizontal;
        }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context)
        {
            SpanCount = spanCount;
        }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; set; }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        /// <summary>
        /// Context and orientation are ignored and nothing is drawn, unlike Android, which draws a
        /// divider between items.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation)
        {
        }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    /// <summary>
    /// Swipe and drag on list items (not performed by the device).
    /// </summary>
    public class ItemTouchHelper : Android.Support.V7.Widget.RecyclerView.ItemDecoration
    {
        public const int Left = 4;
        public const int Right = 8;
        public const int Up = 1;
        public const int Down = 2;
    }
}

namespace Android.Support.V7.View.Menu
{
    /// <summary>
    /// The AppCompat menu implementation (the code only imports its namespace).
    /// </summary>
    public class MenuBuilder : Java.Lang.Object
    {
    }
}
