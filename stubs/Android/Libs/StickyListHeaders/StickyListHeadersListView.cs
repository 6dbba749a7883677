// Stand-in for the StickyListHeaders library: a list view whose section headers stick to the
// top. The app only names the arguments of its header click.
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace StickyListHeaders
{
    public class StickyListHeadersListView : FrameLayout
    {
        public StickyListHeadersListView(Context context) : base(context)
        {
        }

        public StickyListHeadersListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// A tap on a section header: the header view, the position of the item it heads, its id
        /// and whether it was stuck to the top.
        /// </summary>
        public class HeaderClickEventArgs : EventArgs
        {
            public HeaderClickEventArgs(View header, int itemPosition, long headerId, bool currentlySticky)
            {
                Header = header;
                ItemPosition = itemPosition;
                HeaderId = headerId;
                CurrentlySticky = currentlySticky;
            }

            public View Header { get; private set; }

            public int ItemPosition { get; private set; }

            public long HeaderId { get; private set; }

            public bool CurrentlySticky { get; private set; }
        }
    }
}
