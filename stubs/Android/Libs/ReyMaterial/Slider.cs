// Stand-in for the Rey material library's widgets (com.rey.material.widget). The app imports the
// namespace but uses none of it; its one type here is the material Slider, a name that no
// Android.Widget type shares.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Com.Rey.Material.Widget
{
    public class Slider : View
    {
        public Slider(Context context) : base(context)
        {
        }

        public Slider(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
