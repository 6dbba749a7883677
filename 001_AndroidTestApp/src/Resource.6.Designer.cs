#pragma warning disable 1591

namespace AndroidTestApp {
	
	
	public partial class Resource {
		
		public partial class Style {
			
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
