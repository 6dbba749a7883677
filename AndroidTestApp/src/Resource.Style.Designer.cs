#pragma warning disable 1591

namespace AndroidTestApp {
	
	
	public partial class Resource {
		
		public partial class Style {
			
			// aapt resource value: 0x7f0e0000
			public const int AlertDialogCustom = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int AlertDialogStyle = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public const int AlertDialogTheme = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int alertDialogTheme = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public const int CustomCirclePageIndicator = 2131623940;
			
			// aapt resource value: 0x7f0e0005
			public const int CustomTabPageIndicator = 2131623941;
			
			// aapt resource value: 0x7f0e0006
			public const int CustomTabPageIndicator_Text = 2131623942;
			
			// aapt resource value: 0x7f0e0007
			public const int CustomTitlePageIndicator = 2131623943;
			
			// aapt resource value: 0x7f0e0008
			public const int DatePickerTheme = 2131623944;
			
			// aapt resource value: 0x7f0e0009
			public const int Dialog = 2131623945;
			
			// aapt resource value: 0x7f0e000a
			public const int DialogCustom = 2131623946;
			
			// aapt resource value: 0x7f0e000b
			public const int DialogSmallFullScreen = 2131623947;
			
			// aapt resource value: 0x7f0e000c
			public const int MyAlertDialogStyle = 2131623948;
			
			// aapt resource value: 0x7f0e000d
			public const int MyDialogTheme = 2131623949;
			
			// aapt resource value: 0x7f0e000e
			public const int MyTheme_Dialog = 2131623950;
			
			// aapt resource value: 0x7f0e000f
			public const int StyledIndicators = 2131623951;
			
			// aapt resource value: 0x7f0e0010
			public const int TextAppearance_TabPageIndicator = 2131623952;
			
			// aapt resource value: 0x7f0e0011
			public const int Theme_AppCompat_Light_Dialog_Alert = 2131623953;
			
			// aapt resource value: 0x7f0e0012
			public const int Theme_AppCompat_Light_Dialog_MinWidth = 2131623954;
			
			// aapt resource value: 0x7f0e0013
			public const int Theme_PageIndicatorDefaults = 2131623955;
			
			// aapt resource value: 0x7f0e0014
			public const int Widget = 2131623956;
			
			// aapt resource value: 0x7f0e0015
			public const int Widget_CirclePageIndicator = 2131623957;
			
			// aapt resource value: 0x7f0e0016
			public const int Widget_TabPageIndicator = 2131623958;
			
			// aapt resource value: 0x7f0e0017
			public const int Widget_TabPageIndicator_Text = 2131623959;
			
			// aapt resource value: 0x7f0e0018
			public const int Widget_TitlePageIndicator = 2131623960;
			
			// aapt resource value: 0x7f0e0019
			public const int AppTheme = 2131623961;
			
			// aapt resource value: 0x7f0e001a
			public const int splashscreen = 2131623962;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Xml {
			
			// aapt resource value: 0x7f060000
			public const int authenticator = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int sync_adapter = 2131099649;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
