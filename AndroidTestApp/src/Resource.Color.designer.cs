namespace AndroidTestApp
{
	/// <summary>
	/// Class which contains all the resource ids list
	/// </summary>
	public partial class Resource
	{
		/// <summary>
		/// Sub-class containing reference to available colors
		/// </summary>
		public class Color
		{
			public const int abc_background_cache_hint_selector_material_dark = 2131362252;
			
			public const int abc_background_cache_hint_selector_material_light = 2131362253;
			
			public const int abc_btn_colored_borderless_text_material = 2131362254;
			
			public const int abc_btn_colored_text_material = 2131362255;
			
			public const int abc_color_highlight_material = 2131362256;
			
			public const int abc_hint_foreground_material_dark = 2131362257;
			
			public const int abc_hint_foreground_material_light = 2131362258;
			
			public const int abc_input_method_navigation_guard = 2131361804;
			
			public const int abc_primary_text_disable_only_material_dark = 2131362259;
			
			public const int abc_primary_text_disable_only_material_light = 2131362260;
			
			public const int abc_primary_text_material_dark = 2131362261;
			
			public const int abc_primary_text_material_light = 2131362262;
			
			public const int abc_search_url_text = 2131362263;
			
			public const int abc_search_url_text_normal = 2131361805;
			
			public const int abc_search_url_text_pressed = 2131361806;
			
			public const int abc_search_url_text_selected = 2131361807;
			
			public const int abc_secondary_text_material_dark = 2131362264;
			
			public const int abc_secondary_text_material_light = 2131362265;
			
			public const int abc_tint_btn_checkable = 2131362266;
			
			public const int abc_tint_default = 2131362267;
			
			public const int abc_tint_edittext = 2131362268;
			
			public const int abc_tint_seek_thumb = 2131362269;
			
			public const int abc_tint_spinner = 2131362270;
			
			public const int abc_tint_switch_track = 2131362271;
			
			public const int accent = 2131361891;
			
			public const int accent_material_dark = 2131361808;
			
			public const int accent_material_light = 2131361809;
			
			public const int background_floating_material_dark = 2131361810;
			
			public const int background_floating_material_light = 2131361811;
			
			public const int background_material_dark = 2131361812;
			
			public const int background_material_light = 2131361813;
			
			public const int bg_menu_bot_section = 2131362250;
			
			public const int bright_foreground_disabled_material_dark = 2131361814;
			
			public const int bright_foreground_disabled_material_light = 2131361815;
			
			public const int bright_foreground_inverse_material_dark = 2131361816;
			
			public const int bright_foreground_inverse_material_light = 2131361817;
			
			public const int bright_foreground_material_dark = 2131361818;
			
			public const int bright_foreground_material_light = 2131361819;
			
			public const int button_material_dark = 2131361820;
			
			public const int button_material_light = 2131361821;
			
			public const int cardview_dark_background = 2131361800;
			
			public const int cardview_light_background = 2131361801;
			
			public const int cardview_shadow_end_color = 2131361802;
			
			public const int cardview_shadow_start_color = 2131361803;
			
			public const int colorAccent = 2131361892;
			
			public const int colorAppBg = 2131362205;
			
			public const int colorOrangeAccent = 2131362204;
			
			public const int colorPrimary = 2131361893;
			
			public const int colorPrimaryDark = 2131361894;
			
			public const int colorPrimaryLight = 2131361895;
			
			public const int colorStarTwo = 2131362206;
			
			public const int color_app_background = 2131362207;
			
			public const int color_app_divider = 2131362208;
			
			public const int color_app_edit_text = 2131362209;
			
			public const int color_app_edit_text_hint = 2131362210;
			
			public const int color_app_font_hint = 2131362211;
			
			public const int color_app_font_primary = 2131362212;
			
			public const int color_app_font_secondary = 2131362213;
			
			public const int color_app_selector_bg = 2131362214;
			
			public const int color_button_bg = 2131362215;
			
			public const int color_button_font = 2131362216;
			
			public const int color_drawer_list_item_text = 2131362217;
			
			public const int color_list_item_text = 2131362218;
			
			public const int color_ripple = 2131362219;
			
			public const int color_semi_trans = 2131362220;
			
			public const int color_semi_trans_black = 2131362221;
			
			public const int color_trans = 2131362222;
			
			public const int common_action_bar_splitter = 2131362223;
			
			public const int common_google_signin_btn_text_dark = 2131362272;
			
			public const int common_google_signin_btn_text_dark_default = 2131361792;
			
			public const int common_google_signin_btn_text_dark_disabled = 2131361793;
			
			public const int common_google_signin_btn_text_dark_focused = 2131361794;
			
			public const int common_google_signin_btn_text_dark_pressed = 2131361795;
			
			public const int common_google_signin_btn_text_light = 2131362273;
			
			public const int common_google_signin_btn_text_light_default = 2131361796;
			
			public const int common_google_signin_btn_text_light_disabled = 2131361797;
			
			public const int common_google_signin_btn_text_light_focused = 2131361798;
			
			public const int common_google_signin_btn_text_light_pressed = 2131361799;
			
			public const int common_google_signin_btn_tint = 2131362274;
			
			public const int common_plus_signin_btn_text_dark_default = 2131362224;
			
			public const int common_plus_signin_btn_text_dark_disabled = 2131362225;
			
			public const int common_plus_signin_btn_text_dark_focused = 2131362226;
			
			public const int common_plus_signin_btn_text_dark_pressed = 2131362227;
			
			public const int common_plus_signin_btn_text_light_default = 2131362228;
			
			public const int common_plus_signin_btn_text_light_disabled = 2131362229;
			
			public const int common_plus_signin_btn_text_light_focused = 2131362230;
			
			public const int common_plus_signin_btn_text_light_pressed = 2131362231;
			
			public const int counter_text_bg = 2131362232;
			
			public const int default_circle_indicator_fill_color = 2131361883;
			
			public const int default_circle_indicator_page_color = 2131361884;
			
			public const int default_circle_indicator_stroke_color = 2131361885;
			
			public const int default_line_indicator_selected_color = 2131362233;
			
			public const int default_line_indicator_unselected_color = 2131362234;
			
			public const int default_title_indicator_footer_color = 2131361886;
			
			public const int default_title_indicator_selected_color = 2131361887;
			
			public const int default_title_indicator_text_color = 2131361888;
			
			public const int default_underline_indicator_selected_color = 2131362235;
			
			public const int design_bottom_navigation_shadow_color = 2131361864;
			
			public const int design_error = 2131362275;
			
			public const int design_fab_shadow_end_color = 2131361865;
			
			public const int design_fab_shadow_mid_color = 2131361866;
			
			public const int design_fab_shadow_start_color = 2131361867;
			
			public const int design_fab_stroke_end_inner_color = 2131361868;
			
			public const int design_fab_stroke_end_outer_color = 2131361869;
			
			public const int design_fab_stroke_top_inner_color = 2131361870;
			
			public const int design_fab_stroke_top_outer_color = 2131361871;
			
			public const int design_snackbar_background_color = 2131361872;
			
			public const int design_textinput_error_color_dark = 2131362236;
			
			public const int design_textinput_error_color_light = 2131362237;
			
			public const int design_tint_password_toggle = 2131362276;
			
			public const int dim_foreground_disabled_material_dark = 2131361822;
			
			public const int dim_foreground_disabled_material_light = 2131361823;
			
			public const int dim_foreground_material_dark = 2131361824;
			
			public const int dim_foreground_material_light = 2131361825;
			
			public const int disabled_color = 2131361889;
			
			public const int error_color = 2131361890;
			
			public const int error_color_material = 2131361826;
			
			public const int fastscroll_thumb_active_color = 2131362249;
			
			public const int fastscroll_thumb_inactive_color = 2131362248;
			
			public const int foreground_material_dark = 2131361827;
			
			public const int foreground_material_light = 2131361828;
			
			public const int frame = 2131362238;
			
			public const int guide = 2131362239;
			
			public const int handle = 2131362240;
			
			public const int highlighted_text_material_dark = 2131361829;
			
			public const int highlighted_text_material_light = 2131361830;
			
			public const int hint_foreground_material_dark = 2131362241;
			
			public const int hint_foreground_material_light = 2131362242;
			
			public const int ic_launcher_background = 2131362251;
			
			public const int left_drawer_background = 2131362243;
			
			public const int list_background_pressed = 2131362244;
			
			public const int material_blue_grey_800 = 2131361831;
			
			public const int material_blue_grey_900 = 2131361832;
			
			public const int material_blue_grey_950 = 2131361833;
			
			public const int material_deep_teal_200 = 2131361834;
			
			public const int material_deep_teal_500 = 2131361835;
			
			public const int material_drawer_accent = 2131362180;
			
			public const int material_drawer_background = 2131362181;
			
			public const int material_drawer_dark_background = 2131362182;
			
			public const int material_drawer_dark_divider = 2131362183;
			
			public const int material_drawer_dark_header_selection_text = 2131362184;
			
			public const int material_drawer_dark_hint_icon = 2131362185;
			
			public const int material_drawer_dark_hint_text = 2131362186;
			
			public const int material_drawer_dark_primary_icon = 2131362187;
			
			public const int material_drawer_dark_primary_text = 2131362188;
			
			public const int material_drawer_dark_secondary_text = 2131362189;
			
			public const int material_drawer_dark_selected = 2131362190;
			
			public const int material_drawer_dark_selected_text = 2131362191;
			
			public const int material_drawer_divider = 2131362192;
			
			public const int material_drawer_header_selection_text = 2131362193;
			
			public const int material_drawer_hint_icon = 2131362194;
			
			public const int material_drawer_hint_text = 2131362195;
			
			public const int material_drawer_primary = 2131362196;
			
			public const int material_drawer_primary_dark = 2131362197;
			
			public const int material_drawer_primary_icon = 2131362198;
			
			public const int material_drawer_primary_light = 2131362199;
			
			public const int material_drawer_primary_text = 2131362200;
			
			public const int material_drawer_secondary_text = 2131362201;
			
			public const int material_drawer_selected = 2131362202;
			
			public const int material_drawer_selected_text = 2131362203;
			
			public const int material_grey_100 = 2131361836;
			
			public const int material_grey_300 = 2131361837;
			
			public const int material_grey_50 = 2131361838;
			
			public const int material_grey_600 = 2131361839;
			
			public const int material_grey_800 = 2131361840;
			
			public const int material_grey_850 = 2131361841;
			
			public const int material_grey_900 = 2131361842;
			
			public const int materialize_accent = 2131361896;
			
			public const int materialize_primary = 2131361897;
			
			public const int materialize_primary_dark = 2131361898;
			
			public const int materialize_primary_light = 2131361899;
			
			public const int md_amber_100 = 2131361900;
			
			public const int md_amber_200 = 2131361901;
			
			public const int md_amber_300 = 2131361902;
			
			public const int md_amber_400 = 2131361903;
			
			public const int md_amber_50 = 2131361904;
			
			public const int md_amber_500 = 2131361905;
			
			public const int md_amber_600 = 2131361906;
			
			public const int md_amber_700 = 2131361907;
			
			public const int md_amber_800 = 2131361908;
			
			public const int md_amber_900 = 2131361909;
			
			public const int md_amber_A100 = 2131361910;
			
			public const int md_amber_A200 = 2131361911;
			
			public const int md_amber_A400 = 2131361912;
			
			public const int md_amber_A700 = 2131361913;
			
			public const int md_black_1000 = 2131361914;
			
			public const int md_blue_100 = 2131361915;
			
			public const int md_blue_200 = 2131361916;
			
			public const int md_blue_300 = 2131361917;
			
			public const int md_blue_400 = 2131361918;
			
			public const int md_blue_50 = 2131361919;
			
			public const int md_blue_500 = 2131361920;
			
			public const int md_blue_600 = 2131361921;
			
			public const int md_blue_700 = 2131361922;
			
			public const int md_blue_800 = 2131361923;
			
			public const int md_blue_900 = 2131361924;
			
			public const int md_blue_A100 = 2131361925;
			
			public const int md_blue_A200 = 2131361926;
			
			public const int md_blue_A400 = 2131361927;
			
			public const int md_blue_A700 = 2131361928;
			
			public const int md_blue_grey_100 = 2131361929;
			
			public const int md_blue_grey_200 = 2131361930;
			
			public const int md_blue_grey_300 = 2131361931;
			
			public const int md_blue_grey_400 = 2131361932;
			
			public const int md_blue_grey_50 = 2131361933;
			
			public const int md_blue_grey_500 = 2131361934;
			
			public const int md_blue_grey_600 = 2131361935;
			
			public const int md_blue_grey_700 = 2131361936;
			
			public const int md_blue_grey_800 = 2131361937;
			
			public const int md_blue_grey_900 = 2131361938;
			
			public const int md_brown_100 = 2131361939;
			
			public const int md_brown_200 = 2131361940;
			
			public const int md_brown_300 = 2131361941;
			
			public const int md_brown_400 = 2131361942;
			
			public const int md_brown_50 = 2131361943;
			
			public const int md_brown_500 = 2131361944;
			
			public const int md_brown_600 = 2131361945;
			
			public const int md_brown_700 = 2131361946;
			
			public const int md_brown_800 = 2131361947;
			
			public const int md_brown_900 = 2131361948;
			
			public const int md_cyan_100 = 2131361949;
			
			public const int md_cyan_200 = 2131361950;
			
			public const int md_cyan_300 = 2131361951;
			
			public const int md_cyan_400 = 2131361952;
			
			public const int md_cyan_50 = 2131361953;
			
			public const int md_cyan_500 = 2131361954;
			
			public const int md_cyan_600 = 2131361955;
			
			public const int md_cyan_700 = 2131361956;
			
			public const int md_cyan_800 = 2131361957;
			
			public const int md_cyan_900 = 2131361958;
			
			public const int md_cyan_A100 = 2131361959;
			
			public const int md_cyan_A200 = 2131361960;
			
			public const int md_cyan_A400 = 2131361961;
			
			public const int md_cyan_A700 = 2131361962;
			
			public const int md_dark_appbar = 2131361963;
			
			public const int md_dark_background = 2131361964;
			
			public const int md_dark_cards = 2131361965;
			
			public const int md_dark_dialogs = 2131361966;
			
			public const int md_dark_disabled = 2131361967;
			
			public const int md_dark_dividers = 2131361968;
			
			public const int md_dark_primary_icon = 2131361969;
			
			public const int md_dark_primary_text = 2131361970;
			
			public const int md_dark_secondary = 2131361971;
			
			public const int md_dark_statusbar = 2131361972;
			
			public const int md_deep_orange_100 = 2131361973;
			
			public const int md_deep_orange_200 = 2131361974;
			
			public const int md_deep_orange_300 = 2131361975;
			
			public const int md_deep_orange_400 = 2131361976;
			
			public const int md_deep_orange_50 = 2131361977;
			
			public const int md_deep_orange_500 = 2131361978;
			
			public const int md_deep_orange_600 = 2131361979;
			
			public const int md_deep_orange_700 = 2131361980;
			
			public const int md_deep_orange_800 = 2131361981;
			
			public const int md_deep_orange_900 = 2131361982;
			
			public const int md_deep_orange_A100 = 2131361983;
			
			public const int md_deep_orange_A200 = 2131361984;
			
			public const int md_deep_orange_A400 = 2131361985;
			
			public const int md_deep_orange_A700 = 2131361986;
			
			public const int md_deep_purple_100 = 2131361987;
			
			public const int md_deep_purple_200 = 2131361988;
			
			public const int md_deep_purple_300 = 2131361989;
			
			public const int md_deep_purple_400 = 2131361990;
			
			public const int md_deep_purple_50 = 2131361991;
			
			public const int md_deep_purple_500 = 2131361992;
			
			public const int md_deep_purple_600 = 2131361993;
			
			public const int md_deep_purple_700 = 2131361994;
			
			public const int md_deep_purple_800 = 2131361995;
			
			public const int md_deep_purple_900 = 2131361996;
			
			public const int md_deep_purple_A100 = 2131361997;
			
			public const int md_deep_purple_A200 = 2131361998;
			
			public const int md_deep_purple_A400 = 2131361999;
			
			public const int md_deep_purple_A700 = 2131362000;
			
			public const int md_green_100 = 2131362001;
			
			public const int md_green_200 = 2131362002;
			
			public const int md_green_300 = 2131362003;
			
			public const int md_green_400 = 2131362004;
			
			public const int md_green_50 = 2131362005;
			
			public const int md_green_500 = 2131362006;
			
			public const int md_green_600 = 2131362007;
			
			public const int md_green_700 = 2131362008;
			
			public const int md_green_800 = 2131362009;
			
			public const int md_green_900 = 2131362010;
			
			public const int md_green_A100 = 2131362011;
			
			public const int md_green_A200 = 2131362012;
			
			public const int md_green_A400 = 2131362013;
			
			public const int md_green_A700 = 2131362014;
			
			public const int md_grey_100 = 2131362015;
			
			public const int md_grey_200 = 2131362016;
			
			public const int md_grey_300 = 2131362017;
			
			public const int md_grey_400 = 2131362018;
			
			public const int md_grey_50 = 2131362019;
			
			public const int md_grey_500 = 2131362020;
			
			public const int md_grey_600 = 2131362021;
			
			public const int md_grey_700 = 2131362022;
			
			public const int md_grey_800 = 2131362023;
			
			public const int md_grey_850 = 2131362024;
			
			public const int md_grey_900 = 2131362025;
			
			public const int md_indigo_100 = 2131362026;
			
			public const int md_indigo_200 = 2131362027;
			
			public const int md_indigo_300 = 2131362028;
			
			public const int md_indigo_400 = 2131362029;
			
			public const int md_indigo_50 = 2131362030;
			
			public const int md_indigo_500 = 2131362031;
			
			public const int md_indigo_600 = 2131362032;
			
			public const int md_indigo_700 = 2131362033;
			
			public const int md_indigo_800 = 2131362034;
			
			public const int md_indigo_900 = 2131362035;
			
			public const int md_indigo_A100 = 2131362036;
			
			public const int md_indigo_A200 = 2131362037;
			
			public const int md_indigo_A400 = 2131362038;
			
			public const int md_indigo_A700 = 2131362039;
			
			public const int md_light_appbar = 2131362040;
			
			public const int md_light_background = 2131362041;
			
			public const int md_light_blue_100 = 2131362042;
			
			public const int md_light_blue_200 = 2131362043;
			
			public const int md_light_blue_300 = 2131362044;
			
			public const int md_light_blue_400 = 2131362045;
			
			public const int md_light_blue_50 = 2131362046;
			
			public const int md_light_blue_500 = 2131362047;
			
			public const int md_light_blue_600 = 2131362048;
			
			public const int md_light_blue_700 = 2131362049;
			
			public const int md_light_blue_800 = 2131362050;
			
			public const int md_light_blue_900 = 2131362051;
			
			public const int md_light_blue_A100 = 2131362052;
			
			public const int md_light_blue_A200 = 2131362053;
			
			public const int md_light_blue_A400 = 2131362054;
			
			public const int md_light_blue_A700 = 2131362055;
			
			public const int md_light_cards = 2131362056;
			
			public const int md_light_dialogs = 2131362057;
			
			public const int md_light_disabled = 2131362058;
			
			public const int md_light_dividers = 2131362059;
			
			public const int md_light_green_100 = 2131362060;
			
			public const int md_light_green_200 = 2131362061;
			
			public const int md_light_green_300 = 2131362062;
			
			public const int md_light_green_400 = 2131362063;
			
			public const int md_light_green_50 = 2131362064;
			
			public const int md_light_green_500 = 2131362065;
			
			public const int md_light_green_600 = 2131362066;
			
			public const int md_light_green_700 = 2131362067;
			
			public const int md_light_green_800 = 2131362068;
			
			public const int md_light_green_900 = 2131362069;
			
			public const int md_light_green_A100 = 2131362070;
			
			public const int md_light_green_A200 = 2131362071;
			
			public const int md_light_green_A400 = 2131362072;
			
			public const int md_light_green_A700 = 2131362073;
			
			public const int md_light_primary_icon = 2131362074;
			
			public const int md_light_primary_text = 2131362075;
			
			public const int md_light_secondary = 2131362076;
			
			public const int md_light_statusbar = 2131362077;
			
			public const int md_lime_100 = 2131362078;
			
			public const int md_lime_200 = 2131362079;
			
			public const int md_lime_300 = 2131362080;
			
			public const int md_lime_400 = 2131362081;
			
			public const int md_lime_50 = 2131362082;
			
			public const int md_lime_500 = 2131362083;
			
			public const int md_lime_600 = 2131362084;
			
			public const int md_lime_700 = 2131362085;
			
			public const int md_lime_800 = 2131362086;
			
			public const int md_lime_900 = 2131362087;
			
			public const int md_lime_A100 = 2131362088;
			
			public const int md_lime_A200 = 2131362089;
			
			public const int md_lime_A400 = 2131362090;
			
			public const int md_lime_A700 = 2131362091;
			
			public const int md_orange_100 = 2131362092;
			
			public const int md_orange_200 = 2131362093;
			
			public const int md_orange_300 = 2131362094;
			
			public const int md_orange_400 = 2131362095;
			
			public const int md_orange_50 = 2131362096;
			
			public const int md_orange_500 = 2131362097;
			
			public const int md_orange_600 = 2131362098;
			
			public const int md_orange_700 = 2131362099;
			
			public const int md_orange_800 = 2131362100;
			
			public const int md_orange_900 = 2131362101;
			
			public const int md_orange_A100 = 2131362102;
			
			public const int md_orange_A200 = 2131362103;
			
			public const int md_orange_A400 = 2131362104;
			
			public const int md_orange_A700 = 2131362105;
			
			public const int md_pink_100 = 2131362106;
			
			public const int md_pink_200 = 2131362107;
			
			public const int md_pink_300 = 2131362108;
			
			public const int md_pink_400 = 2131362109;
			
			public const int md_pink_50 = 2131362110;
			
			public const int md_pink_500 = 2131362111;
			
			public const int md_pink_600 = 2131362112;
			
			public const int md_pink_700 = 2131362113;
			
			public const int md_pink_800 = 2131362114;
			
			public const int md_pink_900 = 2131362115;
			
			public const int md_pink_A100 = 2131362116;
			
			public const int md_pink_A200 = 2131362117;
			
			public const int md_pink_A400 = 2131362118;
			
			public const int md_pink_A700 = 2131362119;
			
			public const int md_purple_100 = 2131362120;
			
			public const int md_purple_200 = 2131362121;
			
			public const int md_purple_300 = 2131362122;
			
			public const int md_purple_400 = 2131362123;
			
			public const int md_purple_50 = 2131362124;
			
			public const int md_purple_500 = 2131362125;
			
			public const int md_purple_600 = 2131362126;
			
			public const int md_purple_700 = 2131362127;
			
			public const int md_purple_800 = 2131362128;
			
			public const int md_purple_900 = 2131362129;
			
			public const int md_purple_A100 = 2131362130;
			
			public const int md_purple_A200 = 2131362131;
			
			public const int md_purple_A400 = 2131362132;
			
			public const int md_purple_A700 = 2131362133;
			
			public const int md_red_100 = 2131362134;
			
			public const int md_red_200 = 2131362135;
			
			public const int md_red_300 = 2131362136;
			
			public const int md_red_400 = 2131362137;
			
			public const int md_red_50 = 2131362138;
			
			public const int md_red_500 = 2131362139;
			
			public const int md_red_600 = 2131362140;
			
			public const int md_red_700 = 2131362141;
			
			public const int md_red_800 = 2131362142;
			
			public const int md_red_900 = 2131362143;
			
			public const int md_red_A100 = 2131362144;
			
			public const int md_red_A200 = 2131362145;
			
			public const int md_red_A400 = 2131362146;
			
			public const int md_red_A700 = 2131362147;
			
			public const int md_teal_100 = 2131362148;
			
			public const int md_teal_200 = 2131362149;
			
			public const int md_teal_300 = 2131362150;
			
			public const int md_teal_400 = 2131362151;
			
			public const int md_teal_50 = 2131362152;
			
			public const int md_teal_500 = 2131362153;
			
			public const int md_teal_600 = 2131362154;
			
			public const int md_teal_700 = 2131362155;
			
			public const int md_teal_800 = 2131362156;
			
			public const int md_teal_900 = 2131362157;
			
			public const int md_teal_A100 = 2131362158;
			
			public const int md_teal_A200 = 2131362159;
			
			public const int md_teal_A400 = 2131362160;
			
			public const int md_teal_A700 = 2131362161;
			
			public const int md_white_1000 = 2131362162;
			
			public const int md_yellow_100 = 2131362163;
			
			public const int md_yellow_200 = 2131362164;
			
			public const int md_yellow_300 = 2131362165;
			
			public const int md_yellow_400 = 2131362166;
			
			public const int md_yellow_50 = 2131362167;
			
			public const int md_yellow_500 = 2131362168;
			
			public const int md_yellow_600 = 2131362169;
			
			public const int md_yellow_700 = 2131362170;
			
			public const int md_yellow_800 = 2131362171;
			
			public const int md_yellow_900 = 2131362172;
			
			public const int md_yellow_A100 = 2131362173;
			
			public const int md_yellow_A200 = 2131362174;
			
			public const int md_yellow_A400 = 2131362175;
			
			public const int md_yellow_A700 = 2131362176;
			
			public const int notification_action_color_filter = 2131361873;
			
			public const int notification_icon_bg_color = 2131361874;
			
			public const int notification_material_background_media_default_color = 2131361863;
			
			public const int primary = 2131362177;
			
			public const int primary_dark = 2131362178;
			
			public const int primary_dark_material_dark = 2131361843;
			
			public const int primary_dark_material_light = 2131361844;
			
			public const int primary_light = 2131362179;
			
			public const int primary_material_dark = 2131361845;
			
			public const int primary_material_light = 2131361846;
			
			public const int primary_text_default_material_dark = 2131361847;
			
			public const int primary_text_default_material_light = 2131361848;
			
			public const int primary_text_disabled_material_dark = 2131361849;
			
			public const int primary_text_disabled_material_light = 2131361850;
			
			public const int ripple_material_dark = 2131361851;
			
			public const int ripple_material_light = 2131361852;
			
			public const int secondary_text_default_material_dark = 2131361853;
			
			public const int secondary_text_default_material_light = 2131361854;
			
			public const int secondary_text_disabled_material_dark = 2131361855;
			
			public const int secondary_text_disabled_material_light = 2131361856;
			
			public const int starone_color = 2131362247;
			
			public const int starthree_color = 2131362245;
			
			public const int startwo_color = 2131362246;
			
			public const int switch_thumb_disabled_material_dark = 2131361857;
			
			public const int switch_thumb_disabled_material_light = 2131361858;
			
			public const int switch_thumb_material_dark = 2131362277;
			
			public const int switch_thumb_material_light = 2131362278;
			
			public const int switch_thumb_normal_material_dark = 2131361859;
			
			public const int switch_thumb_normal_material_light = 2131361860;
			
			public const int tooltip_background_dark = 2131361861;
			
			public const int tooltip_background_light = 2131361862;
			
			public const int vpi__background_holo_dark = 2131361875;
			
			public const int vpi__background_holo_light = 2131361876;
			
			public const int vpi__bright_foreground_disabled_holo_dark = 2131361879;
			
			public const int vpi__bright_foreground_disabled_holo_light = 2131361880;
			
			public const int vpi__bright_foreground_holo_dark = 2131361877;
			
			public const int vpi__bright_foreground_holo_light = 2131361878;
			
			public const int vpi__bright_foreground_inverse_holo_dark = 2131361881;
			
			public const int vpi__bright_foreground_inverse_holo_light = 2131361882;
			
			public const int vpi__dark_theme = 2131362279;
			
			public const int vpi__light_theme = 2131362280;
			
			// aapt resource value: 0x7f0a01e9
			public const int colorStarBronze = 2131362281;
			
			// aapt resource value: 0x7f0a01ea
			public const int colorStarGolden = 2131362282;
			
			// aapt resource value: 0x7f0a01eb
			public const int colorStarSilver = 2131362283;
			
			// aapt resource value: 0x7f0a01ec
			public const int darkGrey = 2131362284;
			
			// aapt resource value: 0x7f0a01ed
			public const int material_deep_teal_50 = 2131362285;
			
			// aapt resource value: 0x7f0a01ee
			public const int star_color_1_star = 2131362286;
			
			// aapt resource value: 0x7f0a01ef
			public const int star_color_2_star = 2131362287;
			
			// aapt resource value: 0x7f0a01f0
			public const int star_color_3_star = 2131362288;
			
			// aapt resource value: 0x7f0a01f1
			public const int TheamColor = 2131362289;
			
			// aapt resource value: 0x7f0a01f2
			public const int White = 2131362290;
			
			// aapt resource value: 0x7f0a01f3
			public const int white = 2131362291;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
	}
}
