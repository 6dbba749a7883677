// Stand-in for the generated Resource class of the Xamarin.RangeSlider library: the resource ids that the
// app's Resource.UpdateIdValues() copies into it at start, so that the library's own ids match the
// app's. Only the fields that UpdateIdValues assigns; they are writable and start at zero (null for the
// styleable arrays) until the app copies its values in.

namespace Xamarin.RangeSlider
{
    public partial class Resource
    {
        public partial class Attribute
        {
            public static int absoluteMaxValue;
            public static int absoluteMinValue;
            public static int activateOnDefaultValues;
            public static int activeColor;
            public static int alwaysActive;
            public static int barHeight;
            public static int defaultColor;
            public static int internalPadding;
            public static int materialUI;
            public static int maxThumbHidden;
            public static int minThumbHidden;
            public static int showRangeLabels;
            public static int stepValue;
            public static int stepValueContinuously;
            public static int textAboveThumbsColor;
            public static int textSize;
            public static int thumbDisabled;
            public static int thumbNormal;
            public static int thumbPressed;
            public static int thumbShadow;
            public static int thumbShadowBlur;
            public static int thumbShadowColor;
            public static int thumbShadowXOffset;
            public static int thumbShadowYOffset;
            public static int valuesAboveThumbs;
        }

        public partial class String
        {
            public static int app_name;
            public static int demo_max_label;
            public static int demo_min_label;
        }

        public partial class Styleable
        {
            public static int[] RangeSliderControl;
            public static int RangeSliderControl_absoluteMaxValue;
            public static int RangeSliderControl_absoluteMinValue;
            public static int RangeSliderControl_activateOnDefaultValues;
            public static int RangeSliderControl_activeColor;
            public static int RangeSliderControl_alwaysActive;
            public static int RangeSliderControl_barHeight;
            public static int RangeSliderControl_defaultColor;
            public static int RangeSliderControl_internalPadding;
            public static int RangeSliderControl_materialUI;
            public static int RangeSliderControl_maxThumbHidden;
            public static int RangeSliderControl_minThumbHidden;
            public static int RangeSliderControl_showRangeLabels;
            public static int RangeSliderControl_stepValue;
            public static int RangeSliderControl_stepValueContinuously;
            public static int RangeSliderControl_textAboveThumbsColor;
            public static int RangeSliderControl_textSize;
            public static int RangeSliderControl_thumbDisabled;
            public static int RangeSliderControl_thumbNormal;
            public static int RangeSliderControl_thumbPressed;
            public static int RangeSliderControl_thumbShadow;
            public static int RangeSliderControl_thumbShadowBlur;
            public static int RangeSliderControl_thumbShadowColor;
            public static int RangeSliderControl_thumbShadowXOffset;
            public static int RangeSliderControl_thumbShadowYOffset;
            public static int RangeSliderControl_valuesAboveThumbs;
        }
    }
}
