// Stand-in for Mono.Android's Android.Resource: Android's own resource ids that the app and the
// stand-in name (values as on Android).
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Home = 16908332;
            public const int Text1 = 16908308;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleDropDownItem1Line = 17367050;
        }

        public sealed class Color
        {
            public const int White = 17170443;
            public const int Transparent = 17170445;
        }

        public sealed class Drawable
        {
            public const int IcMenuUpload = 17301589;
        }
    }
}
