// Stand-in for Mono.Android's layout containers (LinearLayout, RelativeLayout, FrameLayout,
// ScrollView, HorizontalScrollView, GridLayout, TableLayout, CardView's base) with their
// LayoutParams; ImageView (recording what it shows), ProgressBar, RatingBar, SeekBar, DatePicker.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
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

        public float WeightSum { get; set; }

        public void SetGravity(GravityFlags gravity)
        {
        }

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

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15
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

        public void SetGravity(GravityFlags gravity)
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

            public void AddRule(LayoutRules verb)
            {
            }

            public void AddRule(LayoutRules verb, int subject)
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

        public void SmoothScrollTo(int x, int y)
        {
            ScrollTo(x, y);
        }

        public bool FullScroll(FocusSearchDirection direction)
        {
            return true;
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

        public void SmoothScrollTo(int x, int y)
        {
            ScrollTo(x, y);
        }

        public bool FullScroll(FocusSearchDirection direction)
        {
            return true;
        }
    }

    public class GridLayout : ViewGroup
    {
        public GridLayout(Context context) : base(context)
        {
        }

        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int ColumnCount { get; set; }

        public int RowCount { get; set; }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context)
        {
        }

        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context)
        {
        }

        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs)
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
            drawable = null;
            ImageSource = uri == null ? null : uri.ToString();
        }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            drawable = bm == null ? null : new BitmapDrawable(bm);
            ImageSource = drawable == null ? null : ((BitmapDrawable)drawable).Describe();
        }

        public virtual void SetImageDrawable(Drawable value)
        {
            drawable = value;
            ImageSource = value == null ? null : value.Describe();
        }

        public void SetScaleType(ScaleType scaleType)
        {
        }

        public void SetColorFilter(Color color)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public bool AdjustViewBounds { get; set; }

        public sealed class ScaleType : Java.Lang.Object
        {
            ScaleType(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            public static readonly ScaleType Center = new ScaleType("CENTER");
            public static readonly ScaleType CenterCrop = new ScaleType("CENTER_CROP");
            public static readonly ScaleType CenterInside = new ScaleType("CENTER_INSIDE");
            public static readonly ScaleType FitCenter = new ScaleType("FIT_CENTER");
            public static readonly ScaleType FitXy = new ScaleType("FIT_XY");
            public static readonly ScaleType Matrix = new ScaleType("MATRIX");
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

        public int Progress { get; set; }

        public int Max { get; set; }

        public Drawable IndeterminateDrawable { get; set; }
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context)
        {
        }

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RatingBar : ProgressBar
    {
        public RatingBar(Context context) : base(context)
        {
        }

        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public float Rating { get; set; }

        public int NumStars { get; set; }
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
        public long MinDate { get; set; }
        public long MaxDate { get; set; }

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
