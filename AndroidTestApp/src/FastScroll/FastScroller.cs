using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace AndroidTestApp.FastScroll
{
    /// <summary>
    /// Drag handle beside a RecyclerView. Dragging it scrolls the list to the same proportion of
    /// its items, and the bubble shows the text that the list's BaseRecyclerAdapter gives for that
    /// position. Scrolling the list moves the handle along.
    /// </summary>
    public class FastScroller : LinearLayout
    {
        /// <summary>
        /// Within this many pixels of the bottom the handle counts as at the end, so the last
        /// item is reachable.
        /// </summary>
        private const int TRACK_SNAP_RANGE = 5;

        private TextView bubble;
        private View handle;
        private RecyclerView recyclerView;
        private int height;

        public FastScroller(Context context) : base(context)
        {
            Initialise(context);
        }

        public FastScroller(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialise(context);
        }

        public FastScroller(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialise(context);
        }

        private void Initialise(Context context)
        {
            Orientation = Orientation.Horizontal;
            SetClipChildren(false);
            LayoutInflater.From(context).Inflate(Resource.Layout.FastScroller, this, true);
            bubble = FindViewById<TextView>(Resource.Id.fastscroller_bubble);
            handle = FindViewById(Resource.Id.fastscroller_handle);
            bubble.Visibility = ViewStates.Invisible;
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            height = h;
        }

        /// <summary>
        /// Only a touch that starts on the handle's column is taken; anything left of it goes on
        /// to the list underneath.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down || e.Action == MotionEventActions.Move)
            {
                if (e.Action == MotionEventActions.Down && e.GetX() < handle.GetX())
                    return false;
                handle.Selected = true;
                float y = e.GetY();
                SetBubbleAndHandlePosition(y);
                SetRecyclerViewPosition(y);
                return true;
            }
            else if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel)
            {
                handle.Selected = false;
                bubble.Visibility = ViewStates.Invisible;
                return true;
            }
            return base.OnTouchEvent(e);
        }

        public void SetRecyclerView(RecyclerView recyclerView)
        {
            this.recyclerView = recyclerView;
            recyclerView.AddOnScrollListener(new ScrollListener(this));
        }

        /// <summary>
        /// Maps the touch height to an item: the top gives the first item and the bottom the
        /// last. For example, halfway down a list of 40 items scrolls to item 20.
        /// </summary>
        private void SetRecyclerViewPosition(float y)
        {
            if (recyclerView == null)
                return;
            var adapter = recyclerView.GetAdapter();
            if (adapter == null || adapter.ItemCount == 0 || height == 0)
                return;

            int itemCount = adapter.ItemCount;
            float proportion;
            if (handle.GetY() == 0)
                proportion = 0f;
            else if (handle.GetY() + handle.Height >= height - TRACK_SNAP_RANGE)
                proportion = 1f;
            else
                proportion = y / (float)height;

            int targetPos = GetValueInRange(0, itemCount - 1, (int)(proportion * (float)itemCount));
            recyclerView.ScrollToPosition(targetPos);

            var bubbleAdapter = adapter as BaseRecyclerAdapter;
            if (bubbleAdapter != null)
            {
                bubble.Text = bubbleAdapter.GetTextToShowInBubble(targetPos);
                bubbleAdapter.ShowHideBubble(bubble);
            }
        }

        private int GetValueInRange(int min, int max, int value)
        {
            return Math.Min(Math.Max(min, value), max);
        }

        private void SetBubbleAndHandlePosition(float y)
        {
            int handleHeight = handle.Height;
            handle.SetY(GetValueInRange(0, height - handleHeight, (int)(y - handleHeight / 2)));
            int bubbleHeight = bubble.Height;
            bubble.SetY(GetValueInRange(0, height - bubbleHeight - handleHeight / 2, (int)(y - bubbleHeight)));
        }

        /// <summary>
        /// While the user is not dragging, the handle follows the list's own scrolling.
        /// </summary>
        private class ScrollListener : RecyclerView.OnScrollListener
        {
            private FastScroller fastScroller;

            public ScrollListener(FastScroller fastScroller)
            {
                this.fastScroller = fastScroller;
            }

            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                base.OnScrolled(recyclerView, dx, dy);
                if (fastScroller.handle.Selected)
                    return;

                int offset = recyclerView.ComputeVerticalScrollOffset();
                int extent = recyclerView.ComputeVerticalScrollExtent();
                int range = recyclerView.ComputeVerticalScrollRange();
                if (range - extent <= 0)
                    return;
                float proportion = (float)offset / (float)(range - extent);
                fastScroller.SetBubbleAndHandlePosition(fastScroller.height * proportion);
            }
        }
    }
}
