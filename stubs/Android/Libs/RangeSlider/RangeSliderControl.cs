// Stand-in for the Xamarin.RangeSlider library's RangeSliderControl: a slider with two thumbs
// that selects a range [selected minimum, selected maximum] within [absolute minimum, absolute
// maximum]. It keeps the values and its display settings; nothing is drawn.
using System;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Xamarin.RangeSlider
{
    public class RangeSliderControl : ImageView
    {
        const int ThumbSize = 48;

        float absoluteMinValue;
        float absoluteMaxValue = 100f;
        float normalizedMinValue;
        float normalizedMaxValue = 1f;
        float barHeight;

        public RangeSliderControl(Context context) : base(context)
        {
            Init();
        }

        public RangeSliderControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        void Init()
        {
            ThumbImage = Bitmap.CreateBitmap(ThumbSize, ThumbSize, Bitmap.Config.Argb8888);
            ThumbPressedImage = Bitmap.CreateBitmap(ThumbSize, ThumbSize, Bitmap.Config.Argb8888);
            TextFormat = "F0";
        }

        /// <summary>
        /// Raised when the selected minimum changes (with notification asked for).
        /// </summary>
        public event EventHandler LowerValueChanged;

        /// <summary>
        /// Raised when the selected maximum changes (with notification asked for).
        /// </summary>
        public event EventHandler UpperValueChanged;

        public float AbsoluteMinValue
        {
            get { return absoluteMinValue; }
        }

        public float AbsoluteMaxValue
        {
            get { return absoluteMaxValue; }
        }

        public bool ActivateOnDefaultValues { get; set; }

        public Color ActiveColor { get; set; }

        public Color DefaultColor { get; set; }

        public Color TextAboveThumbsColor { get; set; }

        public bool NotifyWhileDragging { get; set; }

        public bool ShowLabels { get; set; }

        public bool ShowTextAboveThumbs { get; set; }

        public bool StepValueContinuously { get; set; }

        /// <summary>
        /// .NET numeric format of the values shown above the thumbs.
        /// </summary>
        public string TextFormat { get; set; }

        public Bitmap ThumbImage { get; set; }

        public Bitmap ThumbPressedImage { get; set; }

        public void SetBarHeight(float barHeight)
        {
            this.barHeight = barHeight;
        }

        /// <summary>
        /// Sets the absolute range; the selected values keep their relative place in it.
        /// </summary>
        public void SetRangeValues(float minValue, float maxValue)
        {
            absoluteMinValue = minValue;
            absoluteMaxValue = maxValue;
        }

        public float GetSelectedMinValue()
        {
            return ValueOf(normalizedMinValue);
        }

        public float GetSelectedMaxValue()
        {
            return ValueOf(normalizedMaxValue);
        }

        /// <summary>
        /// Moves the lower thumb to the value, kept between the absolute minimum and the upper
        /// thumb.
        /// </summary>
        public void SetSelectedMinValue(float value, bool notifyChange)
        {
            normalizedMinValue = Math.Max(0f, Math.Min(Normalize(value), normalizedMaxValue));
            if (notifyChange && LowerValueChanged != null)
                LowerValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Moves the upper thumb to the value, kept between the lower thumb and the absolute
        /// maximum.
        /// </summary>
        public void SetSelectedMaxValue(float value, bool notifyChange)
        {
            normalizedMaxValue = Math.Min(1f, Math.Max(Normalize(value), normalizedMinValue));
            if (notifyChange && UpperValueChanged != null)
                UpperValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The device drags the thumbs: "MIN MAX" moves both, raising the change events.
        /// </summary>
        internal override bool TypeText(string text)
        {
            string[] values = (text ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float min, max;
            if (values.Length != 2 || !float.TryParse(values[0], NumberStyles.Float, CultureInfo.InvariantCulture, out min) || !float.TryParse(values[1], NumberStyles.Float, CultureInfo.InvariantCulture, out max))
                throw new FormatException("a range slider takes MIN MAX");
            SetSelectedMaxValue(max, true);
            SetSelectedMinValue(min, true);
            return true;
        }

        float Normalize(float value)
        {
            if (absoluteMaxValue == absoluteMinValue)
                return 0f;
            return (value - absoluteMinValue) / (absoluteMaxValue - absoluteMinValue);
        }

        float ValueOf(float normalized)
        {
            return absoluteMinValue + normalized * (absoluteMaxValue - absoluteMinValue);
        }
    }
}
