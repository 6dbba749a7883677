// Stand-in for the MaterialSpinner library (fr.ganfra.materialspinner): a Spinner with a
// floating label and error text. It behaves as a plain Spinner here.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace FR.Ganfra.Materialspinner
{
    public class MaterialSpinner : Spinner
    {
        public MaterialSpinner(Context context) : base(context)
        {
        }

        public MaterialSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
