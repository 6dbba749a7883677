/*
 * Abstract RecyclerView adapter base that also supplies the bubble text for a position and decides
 * whether a given bubble TextView is shown or hidden.
 */
using Android.Support.V7.Widget;
using Android.Widget;

namespace AndroidTestApp.FastScroll
{
    public abstract class BaseRecyclerAdapter : RecyclerView.Adapter
    {
        public abstract string GetTextToShowInBubble(int pos);

        public abstract void ShowHideBubble(TextView bubble);
    }
}
