// Stand-in for Mono.Android's Android.Resource: Android's own resource ids that the app names
// (values as on Android).
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Background = 16908288;
            public const int Content = 16908290;
            public const int Empty = 16908292;
            public const int Home = 16908332;
            public const int Icon = 16908294;
            public const int List = 16908298;
            public const int Message = 16908299;
            public const int Progress = 16908301;
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
            public const int Title = 16908310;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItem2 = 17367044;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleDropDownItem1Line = 17367050;
            public const int SimpleListItemChecked = 17367045;
            public const int SimpleListItemSingleChoice = 17367055;
            public const int SimpleListItemMultipleChoice = 17367056;
            public const int SelectDialogItem = 17367057;
            public const int SelectDialogSingleChoice = 17367058;
        }

        public sealed class Color
        {
            public const int White = 17170443;
            public const int Black = 17170444;
            public const int Transparent = 17170445;
        }

        public sealed class Drawable
        {
            public const int IcDialogAlert = 17301543;
            public const int IcDialogInfo = 17301659;
            public const int IcMenuUpload = 17301589;
            public const int IcMenuSearch = 17301583;
            public const int IcMenuDelete = 17301564;
        }

        public sealed class String
        {
            public const int Ok = 17039370;
            public const int Cancel = 17039360;
            public const int Yes = 17039379;
            public const int No = 17039369;
        }

        public sealed class Style
        {
            public const int ThemeDeviceDefaultLightDialogAlert = 16974545;
            public const int ThemeHoloLightDialog = 16973939;
            public const int ThemeMaterialLightDialogAlert = 16974394;
        }
    }
}
