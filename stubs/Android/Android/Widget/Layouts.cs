// Stand-in for Mono.Android's layout containers (LinearLayout, RelativeLayout, FrameLayout,
// ScrollView, HorizontalScrollView) with their LayoutParams; ImageView (recording what it shows),
// ImageButton, ProgressBar and DatePicker.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Imitates Android's layout containers and a few simple widgets. The LayoutParams classes only
    /// hold sizes, weight and gravity, and ImageView records in ImageSource what it was told to
    /// show. DatePicker keeps a year, a month counted from 0 and a day.
    /// </summary>
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected FrameLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height)
            {
                Gravity = gravity;
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected LinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected RelativeLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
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

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Shows an image: the drawable resource, URI or bitmap it was given is recorded.
    /// </summary>
    public class ImageView : View
    {
        Drawable drawable;

        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Drawable
        {
            get { return drawable; }
        }

        /// <summary>What the image view shows: "@drawable/name", a URI, a bitmap's source, or null.</summary>
        internal string ImageSource { get; private set; }

        public virtual void SetImageResource(int resId)
        {
            drawable = resId == 0 ? null : new ResourceDrawable(resId);
            ImageSource = drawable == null ? null : ((ResourceDrawable)drawable).Describe();
        }

        public virtual void SetImageURI(Android.Net.Uri uri)
        {
            // Android resolves the URI into a drawable; here Drawable becomes null and only the
            // URI text is kept.
            drawable = null;
            ImageSource = uri == null ? null : uri.ToString();
        }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            drawable = bm == null ? null : new BitmapDrawable(bm);
            ImageSource = drawable == null ? null : ((BitmapDrawable)drawable).Describe();
        }

        /// <summary>
        /// Both overloads ignore the color and mode here, whereas Android applies a color filter to
        /// the drawable.
        /// </summary>
        public void SetColorFilter(Color color)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public bool Indeterminate { get; set; }

        /// <summary>
        /// Max starts at 0 here, not at 100 as on Android, and Progress is stored without the
        /// clamping to 0..Max that Android's setProgress does.
        /// </summary>
        public int Progress { get; set; }

        public int Max { get; set; }
    }

    /// <summary>
    /// A date chooser holding one date (months counted from 0, as in Java).
    /// </summary>
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context)
        {
            DateTime now = DateTime.Now;
            Year = now.Year;
            Month = now.Month - 1;
            DayOfMonth = now.Day;
        }

        public DatePicker(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }

        public DateTime DateTime
        {
            get { return new DateTime(Year, Month + 1, DayOfMonth); }
        }
    }
}
