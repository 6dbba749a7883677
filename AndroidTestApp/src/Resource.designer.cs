using System;

namespace AndroidTestApp
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
			global::ViewPagerIndicator.Resource.Attribute.vpiCirclePageIndicatorStyle = global::AndroidTestApp.Resource.Attribute.vpiCirclePageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpiTabPageIndicatorStyle = global::AndroidTestApp.Resource.Attribute.vpiTabPageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpiTabTextStyle = global::AndroidTestApp.Resource.Attribute.vpiTabTextStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpiTitlePageIndicatorStyle = global::AndroidTestApp.Resource.Attribute.vpiTitlePageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpi_centered = global::AndroidTestApp.Resource.Attribute.vpi_centered;
			global::ViewPagerIndicator.Resource.Attribute.vpi_clipPadding = global::AndroidTestApp.Resource.Attribute.vpi_clipPadding;
			global::ViewPagerIndicator.Resource.Attribute.vpi_fillColor = global::AndroidTestApp.Resource.Attribute.vpi_fillColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerColor = global::AndroidTestApp.Resource.Attribute.vpi_footerColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerIndicatorHeight = global::AndroidTestApp.Resource.Attribute.vpi_footerIndicatorHeight;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerIndicatorStyle = global::AndroidTestApp.Resource.Attribute.vpi_footerIndicatorStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerIndicatorUnderlinePadding = global::AndroidTestApp.Resource.Attribute.vpi_footerIndicatorUnderlinePadding;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerLineHeight = global::AndroidTestApp.Resource.Attribute.vpi_footerLineHeight;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerPadding = global::AndroidTestApp.Resource.Attribute.vpi_footerPadding;
			global::ViewPagerIndicator.Resource.Attribute.vpi_orientation = global::AndroidTestApp.Resource.Attribute.vpi_orientation;
			global::ViewPagerIndicator.Resource.Attribute.vpi_pageColor = global::AndroidTestApp.Resource.Attribute.vpi_pageColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_radius = global::AndroidTestApp.Resource.Attribute.vpi_radius;
			global::ViewPagerIndicator.Resource.Attribute.vpi_selectedBold = global::AndroidTestApp.Resource.Attribute.vpi_selectedBold;
			global::ViewPagerIndicator.Resource.Attribute.vpi_selectedColor = global::AndroidTestApp.Resource.Attribute.vpi_selectedColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_snap = global::AndroidTestApp.Resource.Attribute.vpi_snap;
			global::ViewPagerIndicator.Resource.Attribute.vpi_strokeColor = global::AndroidTestApp.Resource.Attribute.vpi_strokeColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_strokeWidth = global::AndroidTestApp.Resource.Attribute.vpi_strokeWidth;
			global::ViewPagerIndicator.Resource.Attribute.vpi_textColor = global::AndroidTestApp.Resource.Attribute.vpi_textColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_textSize = global::AndroidTestApp.Resource.Attribute.vpi_textSize;
			global::ViewPagerIndicator.Resource.Attribute.vpi_titlePadding = global::AndroidTestApp.Resource.Attribute.vpi_titlePadding;
			global::ViewPagerIndicator.Resource.Attribute.vpi_topPadding = global::AndroidTestApp.Resource.Attribute.vpi_topPadding;
			global::ViewPagerIndicator.Resource.Boolean.default_circle_indicator_centered = global::AndroidTestApp.Resource.Boolean.default_circle_indicator_centered;
			global::ViewPagerIndicator.Resource.Boolean.default_circle_indicator_snap = global::AndroidTestApp.Resource.Boolean.default_circle_indicator_snap;
			global::ViewPagerIndicator.Resource.Boolean.default_title_indicator_selected_bold = global::AndroidTestApp.Resource.Boolean.default_title_indicator_selected_bold;
			global::ViewPagerIndicator.Resource.Color.default_circle_indicator_fill_color = global::AndroidTestApp.Resource.Color.default_circle_indicator_fill_color;
			global::ViewPagerIndicator.Resource.Color.default_circle_indicator_page_color = global::AndroidTestApp.Resource.Color.default_circle_indicator_page_color;
			global::ViewPagerIndicator.Resource.Color.default_circle_indicator_stroke_color = global::AndroidTestApp.Resource.Color.default_circle_indicator_stroke_color;
			global::ViewPagerIndicator.Resource.Color.default_title_indicator_footer_color = global::AndroidTestApp.Resource.Color.default_title_indicator_footer_color;
			global::ViewPagerIndicator.Resource.Color.default_title_indicator_selected_color = global::AndroidTestApp.Resource.Color.default_title_indicator_selected_color;
			global::ViewPagerIndicator.Resource.Color.default_title_indicator_text_color = global::AndroidTestApp.Resource.Color.default_title_indicator_text_color;
			global::ViewPagerIndicator.Resource.Color.vpi__background_holo_dark = global::AndroidTestApp.Resource.Color.vpi__background_holo_dark;
			global::ViewPagerIndicator.Resource.Color.vpi__background_holo_light = global::AndroidTestApp.Resource.Color.vpi__background_holo_light;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_disabled_holo_dark = global::AndroidTestApp.Resource.Color.vpi__bright_foreground_disabled_holo_dark;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_disabled_holo_light = global::AndroidTestApp.Resource.Color.vpi__bright_foreground_disabled_holo_light;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_holo_dark = global::AndroidTestApp.Resource.Color.vpi__bright_foreground_holo_dark;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_holo_light = global::AndroidTestApp.Resource.Color.vpi__bright_foreground_holo_light;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_inverse_holo_dark = global::AndroidTestApp.Resource.Color.vpi__bright_foreground_inverse_holo_dark;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_inverse_holo_light = global::AndroidTestApp.Resource.Color.vpi__bright_foreground_inverse_holo_light;
			global::ViewPagerIndicator.Resource.Color.vpi__dark_theme = global::AndroidTestApp.Resource.Color.vpi__dark_theme;
			global::ViewPagerIndicator.Resource.Color.vpi__light_theme = global::AndroidTestApp.Resource.Color.vpi__light_theme;
			global::ViewPagerIndicator.Resource.Dimension.default_circle_indicator_radius = global::AndroidTestApp.Resource.Dimension.default_circle_indicator_radius;
			global::ViewPagerIndicator.Resource.Dimension.default_circle_indicator_stroke_width = global::AndroidTestApp.Resource.Dimension.default_circle_indicator_stroke_width;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_clip_padding = global::AndroidTestApp.Resource.Dimension.default_title_indicator_clip_padding;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_indicator_height = global::AndroidTestApp.Resource.Dimension.default_title_indicator_footer_indicator_height;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_indicator_underline_padding = global::AndroidTestApp.Resource.Dimension.default_title_indicator_footer_indicator_underline_padding;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_line_height = global::AndroidTestApp.Resource.Dimension.default_title_indicator_footer_line_height;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_padding = global::AndroidTestApp.Resource.Dimension.default_title_indicator_footer_padding;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_text_size = global::AndroidTestApp.Resource.Dimension.default_title_indicator_text_size;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_title_padding = global::AndroidTestApp.Resource.Dimension.default_title_indicator_title_padding;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_top_padding = global::AndroidTestApp.Resource.Dimension.default_title_indicator_top_padding;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator = global::AndroidTestApp.Resource.Drawable.custom_tab_indicator;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_focused = global::AndroidTestApp.Resource.Drawable.custom_tab_indicator_focused;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_selected = global::AndroidTestApp.Resource.Drawable.custom_tab_indicator_selected;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_selected_focused = global::AndroidTestApp.Resource.Drawable.custom_tab_indicator_selected_focused;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_selected_pressed = global::AndroidTestApp.Resource.Drawable.custom_tab_indicator_selected_pressed;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_unselected = global::AndroidTestApp.Resource.Drawable.custom_tab_indicator_unselected;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_unselected_focused = global::AndroidTestApp.Resource.Drawable.custom_tab_indicator_unselected_focused;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_unselected_pressed = global::AndroidTestApp.Resource.Drawable.custom_tab_indicator_unselected_pressed;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_indicator = global::AndroidTestApp.Resource.Drawable.vpi__tab_indicator;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_focused_holo = global::AndroidTestApp.Resource.Drawable.vpi__tab_selected_focused_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_holo = global::AndroidTestApp.Resource.Drawable.vpi__tab_selected_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_pressed_holo = global::AndroidTestApp.Resource.Drawable.vpi__tab_selected_pressed_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_focused_holo = global::AndroidTestApp.Resource.Drawable.vpi__tab_unselected_focused_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_holo = global::AndroidTestApp.Resource.Drawable.vpi__tab_unselected_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_pressed_holo = global::AndroidTestApp.Resource.Drawable.vpi__tab_unselected_pressed_holo;
			global::ViewPagerIndicator.Resource.Id.horizontal = global::AndroidTestApp.Resource.Id.horizontal;
			global::ViewPagerIndicator.Resource.Id.indicator = global::AndroidTestApp.Resource.Id.indicator;
			global::ViewPagerIndicator.Resource.Id.none = global::AndroidTestApp.Resource.Id.none;
			global::ViewPagerIndicator.Resource.Id.pager = global::AndroidTestApp.Resource.Id.pager;
			global::ViewPagerIndicator.Resource.Id.triangle = global::AndroidTestApp.Resource.Id.triangle;
			global::ViewPagerIndicator.Resource.Id.underline = global::AndroidTestApp.Resource.Id.underline;
			global::ViewPagerIndicator.Resource.Id.vertical = global::AndroidTestApp.Resource.Id.vertical;
			global::ViewPagerIndicator.Resource.Integer.default_circle_indicator_orientation = global::AndroidTestApp.Resource.Integer.default_circle_indicator_orientation;
			global::ViewPagerIndicator.Resource.Integer.default_title_indicator_footer_indicator_style = global::AndroidTestApp.Resource.Integer.default_title_indicator_footer_indicator_style;
			global::ViewPagerIndicator.Resource.Layout.themed_circles = global::AndroidTestApp.Resource.Layout.themed_circles;
			global::ViewPagerIndicator.Resource.Layout.themed_titles = global::AndroidTestApp.Resource.Layout.themed_titles;
			global::ViewPagerIndicator.Resource.Layout.vpi__tab = global::AndroidTestApp.Resource.Layout.vpi__tab;
			global::ViewPagerIndicator.Resource.Style.CustomCirclePageIndicator = global::AndroidTestApp.Resource.Style.CustomCirclePageIndicator;
			global::ViewPagerIndicator.Resource.Style.CustomTabPageIndicator = global::AndroidTestApp.Resource.Style.CustomTabPageIndicator;
			global::ViewPagerIndicator.Resource.Style.CustomTabPageIndicator_Text = global::AndroidTestApp.Resource.Style.CustomTabPageIndicator_Text;
			global::ViewPagerIndicator.Resource.Style.CustomTitlePageIndicator = global::AndroidTestApp.Resource.Style.CustomTitlePageIndicator;
			global::ViewPagerIndicator.Resource.Style.StyledIndicators = global::AndroidTestApp.Resource.Style.StyledIndicators;
			global::ViewPagerIndicator.Resource.Style.TextAppearance_TabPageIndicator = global::AndroidTestApp.Resource.Style.TextAppearance_TabPageIndicator;
			global::ViewPagerIndicator.Resource.Style.Theme_PageIndicatorDefaults = global::AndroidTestApp.Resource.Style.Theme_PageIndicatorDefaults;
			global::ViewPagerIndicator.Resource.Style.Widget = global::AndroidTestApp.Resource.Style.Widget;
			global::ViewPagerIndicator.Resource.Style.Widget_CirclePageIndicator = global::AndroidTestApp.Resource.Style.Widget_CirclePageIndicator;
			global::ViewPagerIndicator.Resource.Style.Widget_TabPageIndicator = global::AndroidTestApp.Resource.Style.Widget_TabPageIndicator;
			global::ViewPagerIndicator.Resource.Style.Widget_TabPageIndicator_Text = global::AndroidTestApp.Resource.Style.Widget_TabPageIndicator_Text;
			global::ViewPagerIndicator.Resource.Style.Widget_TitlePageIndicator = global::AndroidTestApp.Resource.Style.Widget_TitlePageIndicator;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator = global::AndroidTestApp.Resource.Styleable.CirclePageIndicator;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_centered = global::AndroidTestApp.Resource.Styleable.CirclePageIndicator_vpi_centered;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_fillColor = global::AndroidTestApp.Resource.Styleable.CirclePageIndicator_vpi_fillColor;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_orientation = global::AndroidTestApp.Resource.Styleable.CirclePageIndicator_vpi_orientation;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_pageColor = global::AndroidTestApp.Resource.Styleable.CirclePageIndicator_vpi_pageColor;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_radius = global::AndroidTestApp.Resource.Styleable.CirclePageIndicator_vpi_radius;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_snap = global::AndroidTestApp.Resource.Styleable.CirclePageIndicator_vpi_snap;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_strokeColor = global::AndroidTestApp.Resource.Styleable.CirclePageIndicator_vpi_strokeColor;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_strokeWidth = global::AndroidTestApp.Resource.Styleable.CirclePageIndicator_vpi_strokeWidth;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_clipPadding = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_clipPadding;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerColor = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_footerColor;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorHeight = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorHeight;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorStyle = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorStyle;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorUnderlinePadding = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorUnderlinePadding;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerLineHeight = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_footerLineHeight;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerPadding = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_footerPadding;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_selectedBold = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_selectedBold;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_selectedColor = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_selectedColor;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_textColor = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_textColor;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_textSize = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_textSize;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_titlePadding = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_titlePadding;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_topPadding = global::AndroidTestApp.Resource.Styleable.TitlePageIndicator_vpi_topPadding;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator = global::AndroidTestApp.Resource.Styleable.ViewPagerIndicator;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiCirclePageIndicatorStyle = global::AndroidTestApp.Resource.Styleable.ViewPagerIndicator_vpiCirclePageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTabPageIndicatorStyle = global::AndroidTestApp.Resource.Styleable.ViewPagerIndicator_vpiTabPageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTabTextStyle = global::AndroidTestApp.Resource.Styleable.ViewPagerIndicator_vpiTabTextStyle;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTitlePageIndicatorStyle = global::AndroidTestApp.Resource.Styleable.ViewPagerIndicator_vpiTitlePageIndicatorStyle;
			global::Xamarin.RangeSlider.Resource.Attribute.absoluteMaxValue = global::AndroidTestApp.Resource.Attribute.absoluteMaxValue;
			global::Xamarin.RangeSlider.Resource.Attribute.absoluteMinValue = global::AndroidTestApp.Resource.Attribute.absoluteMinValue;
			global::Xamarin.RangeSlider.Resource.Attribute.activateOnDefaultValues = global::AndroidTestApp.Resource.Attribute.activateOnDefaultValues;
			global::Xamarin.RangeSlider.Resource.Attribute.activeColor = global::AndroidTestApp.Resource.Attribute.activeColor;
			global::Xamarin.RangeSlider.Resource.Attribute.alwaysActive = global::AndroidTestApp.Resource.Attribute.alwaysActive;
			global::Xamarin.RangeSlider.Resource.Attribute.barHeight = global::AndroidTestApp.Resource.Attribute.barHeight;
			global::Xamarin.RangeSlider.Resource.Attribute.defaultColor = global::AndroidTestApp.Resource.Attribute.defaultColor;
			global::Xamarin.RangeSlider.Resource.Attribute.internalPadding = global::AndroidTestApp.Resource.Attribute.internalPadding;
			global::Xamarin.RangeSlider.Resource.Attribute.materialUI = global::AndroidTestApp.Resource.Attribute.materialUI;
			global::Xamarin.RangeSlider.Resource.Attribute.maxThumbHidden = global::AndroidTestApp.Resource.Attribute.maxThumbHidden;
			global::Xamarin.RangeSlider.Resource.Attribute.minThumbHidden = global::AndroidTestApp.Resource.Attribute.minThumbHidden;
			global::Xamarin.RangeSlider.Resource.Attribute.showRangeLabels = global::AndroidTestApp.Resource.Attribute.showRangeLabels;
			global::Xamarin.RangeSlider.Resource.Attribute.stepValue = global::AndroidTestApp.Resource.Attribute.stepValue;
			global::Xamarin.RangeSlider.Resource.Attribute.stepValueContinuously = global::AndroidTestApp.Resource.Attribute.stepValueContinuously;
			global::Xamarin.RangeSlider.Resource.Attribute.textAboveThumbsColor = global::AndroidTestApp.Resource.Attribute.textAboveThumbsColor;
			global::Xamarin.RangeSlider.Resource.Attribute.textSize = global::AndroidTestApp.Resource.Attribute.textSize;
			global::Xamarin.RangeSlider.Resource.Attribute.thumbDisabled = global::AndroidTestApp.Resource.Attribute.thumbDisabled;
			global::Xamarin.RangeSlider.Resource.Attribute.thumbNormal = global::AndroidTestApp.Resource.Attribute.thumbNormal;
			global::Xamarin.RangeSlider.Resource.Attribute.thumbPressed = global::AndroidTestApp.Resource.Attribute.thumbPressed;
			global::Xamarin.RangeSlider.Resource.Attribute.thumbShadow = global::AndroidTestApp.Resource.Attribute.thumbShadow;
			global::Xamarin.RangeSlider.Resource.Attribute.thumbShadowBlur = global::AndroidTestApp.Resource.Attribute.thumbShadowBlur;
			global::Xamarin.RangeSlider.Resource.Attribute.thumbShadowColor = global::AndroidTestApp.Resource.Attribute.thumbShadowColor;
			global::Xamarin.RangeSlider.Resource.Attribute.thumbShadowXOffset = global::AndroidTestApp.Resource.Attribute.thumbShadowXOffset;
			global::Xamarin.RangeSlider.Resource.Attribute.thumbShadowYOffset = global::AndroidTestApp.Resource.Attribute.thumbShadowYOffset;
			global::Xamarin.RangeSlider.Resource.Attribute.valuesAboveThumbs = global::AndroidTestApp.Resource.Attribute.valuesAboveThumbs;
			global::Xamarin.RangeSlider.Resource.String.app_name = global::AndroidTestApp.Resource.String.app_name;
			global::Xamarin.RangeSlider.Resource.String.demo_max_label = global::AndroidTestApp.Resource.String.demo_max_label;
			global::Xamarin.RangeSlider.Resource.String.demo_min_label = global::AndroidTestApp.Resource.String.demo_min_label;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl = global::AndroidTestApp.Resource.Styleable.RangeSliderControl;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_absoluteMaxValue = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_absoluteMaxValue;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_absoluteMinValue = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_absoluteMinValue;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_activateOnDefaultValues = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_activateOnDefaultValues;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_activeColor = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_activeColor;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_alwaysActive = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_alwaysActive;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_barHeight = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_barHeight;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_defaultColor = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_defaultColor;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_internalPadding = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_internalPadding;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_materialUI = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_materialUI;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_maxThumbHidden = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_maxThumbHidden;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_minThumbHidden = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_minThumbHidden;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_showRangeLabels = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_showRangeLabels;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_stepValue = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_stepValue;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_stepValueContinuously = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_stepValueContinuously;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_textAboveThumbsColor = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_textAboveThumbsColor;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_textSize = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_textSize;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_thumbDisabled = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_thumbDisabled;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_thumbNormal = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_thumbNormal;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_thumbPressed = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_thumbPressed;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_thumbShadow = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_thumbShadow;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_thumbShadowBlur = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_thumbShadowBlur;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_thumbShadowColor = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_thumbShadowColor;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_thumbShadowXOffset = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_thumbShadowXOffset;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_thumbShadowYOffset = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_thumbShadowYOffset;
			global::Xamarin.RangeSlider.Resource.Styleable.RangeSliderControl_valuesAboveThumbs = global::AndroidTestApp.Resource.Styleable.RangeSliderControl_valuesAboveThumbs;
		}
		public class Animation
		{
			// aapt resource value: 0x7f040000
			public const int abc_fade_in = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_fade_out = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int abc_grow_fade_in_from_bottom = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int abc_popup_enter = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int abc_popup_exit = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int abc_shrink_fade_out_from_bottom = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_slide_in_bottom = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_slide_in_top = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int abc_slide_out_bottom = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int abc_slide_out_top = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int design_bottom_sheet_slide_in = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int design_bottom_sheet_slide_out = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int design_snackbar_in = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int design_snackbar_out = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int fragment_bottom_exit_anim = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int fragment_bottom_to_top_enter_anim = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int fragment_bottom_to_top_exit_anim = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int fragment_enter_anim = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int fragment_exit_anim = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int fragment_top_enter_anim = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int fragment_top_to_bottom_enter_anim = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int fragment_top_to_bottom_exit_anim = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int tooltip_enter = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int tooltip_exit = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int view_left_to_right = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int view_slide_left = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int view_slide_right = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int flipdown_animation = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int scaledown_animation = 2130968604;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public class Animator
		{
			// aapt resource value: 0x7f050000
			public const int design_appbar_state_list_animator = 2131034112;
			
			static Animator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator()
			{
			}
		}
		
		public class Array
		{
			
			// aapt resource value: 0x7f0f0000
			public const int filter_list_All = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int filter_list_catalog = 2131689473;
			
			// aapt resource value: 0x7f0f0002
			public const int filter_list_detail = 2131689474;
			
			// aapt resource value: 0x7f0f0003
			public const int sort_list_catalog_detail = 2131689475;
			
			// aapt resource value: 0x7f0f0004
			public const int sort_array = 2131689476;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
	}
}
