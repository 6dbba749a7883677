#pragma warning disable 1591

namespace AndroidTestApp
{
	public partial class Resource
	{
		
		public class Attribute
		{
			
			// aapt resource value: 0x7f010000
			public const int vpiCirclePageIndicatorStyle = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int vpiTabPageIndicatorStyle = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int vpiTabTextStyle = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int vpiTitlePageIndicatorStyle = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int vpi_centered = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int vpi_clipPadding = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int vpi_fillColor = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int vpi_footerColor = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int vpi_footerIndicatorHeight = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int vpi_footerIndicatorStyle = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int vpi_footerIndicatorUnderlinePadding = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int vpi_footerLineHeight = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int vpi_footerPadding = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int vpi_orientation = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int vpi_pageColor = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int vpi_radius = 2130771983;
			
			// aapt resource value: 0x7f010010
			public const int vpi_selectedBold = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int vpi_selectedColor = 2130771985;
			
			// aapt resource value: 0x7f010012
			public const int vpi_snap = 2130771986;
			
			// aapt resource value: 0x7f010013
			public const int vpi_strokeColor = 2130771987;
			
			// aapt resource value: 0x7f010014
			public const int vpi_strokeWidth = 2130771988;
			
			// aapt resource value: 0x7f010015
			public const int vpi_textColor = 2130771989;
			
			// aapt resource value: 0x7f010016
			public const int vpi_textSize = 2130771990;
			
			// aapt resource value: 0x7f010017
			public const int vpi_titlePadding = 2130771991;
			
			// aapt resource value: 0x7f010018
			public const int vpi_topPadding = 2130771992;
			
			// aapt resource value: 0x7f010019
			public const int absoluteMaxValue = 2130771993;
			
			// aapt resource value: 0x7f01001a
			public const int absoluteMinValue = 2130771994;
			
			// aapt resource value: 0x7f01001b
			public const int activateOnDefaultValues = 2130771995;
			
			// aapt resource value: 0x7f01001c
			public const int activeColor = 2130771996;
			
			// aapt resource value: 0x7f01001d
			public const int alwaysActive = 2130771997;
			
			// aapt resource value: 0x7f01001e
			public const int barHeight = 2130771998;
			
			// aapt resource value: 0x7f01001f
			public const int defaultColor = 2130771999;
			
			// aapt resource value: 0x7f010020
			public const int internalPadding = 2130772000;
			
			// aapt resource value: 0x7f010021
			public const int materialUI = 2130772001;
			
			// aapt resource value: 0x7f010022
			public const int maxThumbHidden = 2130772002;
			
			// aapt resource value: 0x7f010023
			public const int minThumbHidden = 2130772003;
			
			// aapt resource value: 0x7f010024
			public const int showRangeLabels = 2130772004;
			
			// aapt resource value: 0x7f010025
			public const int stepValue = 2130772005;
			
			// aapt resource value: 0x7f010026
			public const int stepValueContinuously = 2130772006;
			
			// aapt resource value: 0x7f010027
			public const int textAboveThumbsColor = 2130772007;
			
			// aapt resource value: 0x7f010028
			public const int textSize = 2130772008;
			
			// aapt resource value: 0x7f010029
			public const int thumbDisabled = 2130772009;
			
			// aapt resource value: 0x7f01002a
			public const int thumbNormal = 2130772010;
			
			// aapt resource value: 0x7f01002b
			public const int thumbPressed = 2130772011;
			
			// aapt resource value: 0x7f01002c
			public const int thumbShadow = 2130772012;
			
			// aapt resource value: 0x7f01002d
			public const int thumbShadowBlur = 2130772013;
			
			// aapt resource value: 0x7f01002e
			public const int thumbShadowColor = 2130772014;
			
			// aapt resource value: 0x7f01002f
			public const int thumbShadowXOffset = 2130772015;
			
			// aapt resource value: 0x7f010030
			public const int thumbShadowYOffset = 2130772016;
			
			// aapt resource value: 0x7f010031
			public const int valuesAboveThumbs = 2130772017;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Boolean
		{
			
			// aapt resource value: 0x7f0d0000
			public const int default_circle_indicator_centered = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int default_circle_indicator_snap = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int default_title_indicator_selected_bold = 2131558402;
			
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int app_logo = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int bg_default_square = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int brand_coll_default = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int button_shape_active = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int button_shape_inactive = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int custom_tab_indicator = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int custom_tab_indicator_focused = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int custom_tab_indicator_selected = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int custom_tab_indicator_selected_focused = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int custom_tab_indicator_selected_pressed = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int custom_tab_indicator_unselected = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int custom_tab_indicator_unselected_focused = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int custom_tab_indicator_unselected_pressed = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int default_filter = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int default_img = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int default_jewellary = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int default_pic = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int default_placeholder = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int empty_star = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int full_star = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int high_pricefilter = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int high_weightfilter = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int ic_image_background = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int ic_newest_jewellery_2 = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int ic_placeholder = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int icon = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int loading = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int logo_main = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int low_price_filter = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int Low_weightfilter = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int no_image = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int PlaceHolderMain = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int PortImage = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int vpi__tab_indicator = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int vpi__tab_selected_focused_holo = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int vpi__tab_selected_holo = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int vpi__tab_selected_pressed_holo = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int vpi__tab_unselected_focused_holo = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int vpi__tab_unselected_holo = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int vpi__tab_unselected_pressed_holo = 2130837543;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Mipmap
		{
			
			// aapt resource value: 0x7f110000
			public const int ic_current_product_default_image = 2131820544;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public class Styleable
		{
			
			// aapt resource value: { 0x7f010004,0x7f010006,0x7f01000d,0x7f01000e,0x7f01000f,0x7f010012,0x7f010013,0x7f010014 }
			public static int[] CirclePageIndicator = new int[] {
					2130771972,
					2130771974,
					2130771981,
					2130771982,
					2130771983,
					2130771986,
					2130771987,
					2130771988};
			
			// aapt resource value: 0
			public const int CirclePageIndicator_vpi_centered = 0;
			
			// aapt resource value: 1
			public const int CirclePageIndicator_vpi_fillColor = 1;
			
			// aapt resource value: 2
			public const int CirclePageIndicator_vpi_orientation = 2;
			
			// aapt resource value: 3
			public const int CirclePageIndicator_vpi_pageColor = 3;
			
			// aapt resource value: 4
			public const int CirclePageIndicator_vpi_radius = 4;
			
			// aapt resource value: 5
			public const int CirclePageIndicator_vpi_snap = 5;
			
			// aapt resource value: 6
			public const int CirclePageIndicator_vpi_strokeColor = 6;
			
			// aapt resource value: 7
			public const int CirclePageIndicator_vpi_strokeWidth = 7;
			
			// aapt resource value: { 0x7f010019,0x7f01001a,0x7f01001b,0x7f01001c,0x7f01001d,0x7f01001e,0x7f01001f,0x7f010020,0x7f010021,0x7f010022,0x7f010023,0x7f010024,0x7f010025,0x7f010026,0x7f010027,0x7f010028,0x7f010029,0x7f01002a,0x7f01002b,0x7f01002c,0x7f01002d,0x7f01002e,0x7f01002f,0x7f010030,0x7f010031 }
			public static int[] RangeSliderControl = new int[] {
					2130771993,
					2130771994,
					2130771995,
					2130771996,
					2130771997,
					2130771998,
					2130771999,
					2130772000,
					2130772001,
					2130772002,
					2130772003,
					2130772004,
					2130772005,
					2130772006,
					2130772007,
					2130772008,
					2130772009,
					2130772010,
					2130772011,
					2130772012,
					2130772013,
					2130772014,
					2130772015,
					2130772016,
					2130772017};
			
			// aapt resource value: 0
			public const int RangeSliderControl_absoluteMaxValue = 0;
			
			// aapt resource value: 1
			public const int RangeSliderControl_absoluteMinValue = 1;
			
			// aapt resource value: 2
			public const int RangeSliderControl_activateOnDefaultValues = 2;
			
			// aapt resource value: 3
			public const int RangeSliderControl_activeColor = 3;
			
			// aapt resource value: 4
			public const int RangeSliderControl_alwaysActive = 4;
			
			// aapt resource value: 5
			public const int RangeSliderControl_barHeight = 5;
			
			// aapt resource value: 6
			public const int RangeSliderControl_defaultColor = 6;
			
			// aapt resource value: 7
			public const int RangeSliderControl_internalPadding = 7;
			
			// aapt resource value: 8
			public const int RangeSliderControl_materialUI = 8;
			
			// aapt resource value: 9
			public const int RangeSliderControl_maxThumbHidden = 9;
			
			// aapt resource value: 10
			public const int RangeSliderControl_minThumbHidden = 10;
			
			// aapt resource value: 11
			public const int RangeSliderControl_showRangeLabels = 11;
			
			// aapt resource value: 12
			public const int RangeSliderControl_stepValue = 12;
			
			// aapt resource value: 13
			public const int RangeSliderControl_stepValueContinuously = 13;
			
			// aapt resource value: 14
			public const int RangeSliderControl_textAboveThumbsColor = 14;
			
			// aapt resource value: 15
			public const int RangeSliderControl_textSize = 15;
			
			// aapt resource value: 16
			public const int RangeSliderControl_thumbDisabled = 16;
			
			// aapt resource value: 17
			public const int RangeSliderControl_thumbNormal = 17;
			
			// aapt resource value: 18
			public const int RangeSliderControl_thumbPressed = 18;
			
			// aapt resource value: 19
			public const int RangeSliderControl_thumbShadow = 19;
			
			// aapt resource value: 20
			public const int RangeSliderControl_thumbShadowBlur = 20;
			
			// aapt resource value: 21
			public const int RangeSliderControl_thumbShadowColor = 21;
			
			// aapt resource value: 22
			public const int RangeSliderControl_thumbShadowXOffset = 22;
			
			// aapt resource value: 23
			public const int RangeSliderControl_thumbShadowYOffset = 23;
			
			// aapt resource value: 24
			public const int RangeSliderControl_valuesAboveThumbs = 24;
			
			// aapt resource value: { 0x7f010005,0x7f010007,0x7f010008,0x7f010009,0x7f01000a,0x7f01000b,0x7f01000c,0x7f010010,0x7f010011,0x7f010015,0x7f010016,0x7f010017,0x7f010018 }
			public static int[] TitlePageIndicator = new int[] {
					2130771973,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771984,
					2130771985,
					2130771989,
					2130771990,
					2130771991,
					2130771992};
			
			// aapt resource value: 0
			public const int TitlePageIndicator_vpi_clipPadding = 0;
			
			// aapt resource value: 1
			public const int TitlePageIndicator_vpi_footerColor = 1;
			
			// aapt resource value: 2
			public const int TitlePageIndicator_vpi_footerIndicatorHeight = 2;
			
			// aapt resource value: 3
			public const int TitlePageIndicator_vpi_footerIndicatorStyle = 3;
			
			// aapt resource value: 4
			public const int TitlePageIndicator_vpi_footerIndicatorUnderlinePadding = 4;
			
			// aapt resource value: 5
			public const int TitlePageIndicator_vpi_footerLineHeight = 5;
			
			// aapt resource value: 6
			public const int TitlePageIndicator_vpi_footerPadding = 6;
			
			// aapt resource value: 7
			public const int TitlePageIndicator_vpi_selectedBold = 7;
			
			// aapt resource value: 8
			public const int TitlePageIndicator_vpi_selectedColor = 8;
			
			// aapt resource value: 9
			public const int TitlePageIndicator_vpi_textColor = 9;
			
			// aapt resource value: 10
			public const int TitlePageIndicator_vpi_textSize = 10;
			
			// aapt resource value: 11
			public const int TitlePageIndicator_vpi_titlePadding = 11;
			
			// aapt resource value: 12
			public const int TitlePageIndicator_vpi_topPadding = 12;
			
			// aapt resource value: { 0x7f010000,0x7f010001,0x7f010002,0x7f010003 }
			public static int[] ViewPagerIndicator = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971};
			
			// aapt resource value: 0
			public const int ViewPagerIndicator_vpiCirclePageIndicatorStyle = 0;
			
			// aapt resource value: 1
			public const int ViewPagerIndicator_vpiTabPageIndicatorStyle = 1;
			
			// aapt resource value: 2
			public const int ViewPagerIndicator_vpiTabTextStyle = 2;
			
			// aapt resource value: 3
			public const int ViewPagerIndicator_vpiTitlePageIndicatorStyle = 3;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
