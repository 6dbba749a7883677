#pragma warning disable 1591

namespace AndroidTestApp {
	
	
	public partial class Resource {
		
		public class Dimension {
			
			// aapt resource value: 0x7f0b0015
			public const int abc_action_bar_content_inset_material = 2131427349;
			
			// aapt resource value: 0x7f0b0016
			public const int abc_action_bar_content_inset_with_nav = 2131427350;
			
			// aapt resource value: 0x7f0b000a
			public const int abc_action_bar_default_height_material = 2131427338;
			
			// aapt resource value: 0x7f0b0017
			public const int abc_action_bar_default_padding_end_material = 2131427351;
			
			// aapt resource value: 0x7f0b0018
			public const int abc_action_bar_default_padding_start_material = 2131427352;
			
			// aapt resource value: 0x7f0b001a
			public const int abc_action_bar_elevation_material = 2131427354;
			
			// aapt resource value: 0x7f0b001b
			public const int abc_action_bar_icon_vertical_padding_material = 2131427355;
			
			// aapt resource value: 0x7f0b001c
			public const int abc_action_bar_overflow_padding_end_material = 2131427356;
			
			// aapt resource value: 0x7f0b001d
			public const int abc_action_bar_overflow_padding_start_material = 2131427357;
			
			// aapt resource value: 0x7f0b000b
			public const int abc_action_bar_progress_bar_size = 2131427339;
			
			// aapt resource value: 0x7f0b001e
			public const int abc_action_bar_stacked_max_height = 2131427358;
			
			// aapt resource value: 0x7f0b001f
			public const int abc_action_bar_stacked_tab_max_width = 2131427359;
			
			// aapt resource value: 0x7f0b0020
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131427360;
			
			// aapt resource value: 0x7f0b0021
			public const int abc_action_bar_subtitle_top_margin_material = 2131427361;
			
			// aapt resource value: 0x7f0b0022
			public const int abc_action_button_min_height_material = 2131427362;
			
			// aapt resource value: 0x7f0b0023
			public const int abc_action_button_min_width_material = 2131427363;
			
			// aapt resource value: 0x7f0b0024
			public const int abc_action_button_min_width_overflow_material = 2131427364;
			
			// aapt resource value: 0x7f0b0009
			public const int abc_alert_dialog_button_bar_height = 2131427337;
			
			// aapt resource value: 0x7f0b0025
			public const int abc_button_inset_horizontal_material = 2131427365;
			
			// aapt resource value: 0x7f0b0026
			public const int abc_button_inset_vertical_material = 2131427366;
			
			// aapt resource value: 0x7f0b0027
			public const int abc_button_padding_horizontal_material = 2131427367;
			
			// aapt resource value: 0x7f0b0028
			public const int abc_button_padding_vertical_material = 2131427368;
			
			// aapt resource value: 0x7f0b0029
			public const int abc_cascading_menus_min_smallest_width = 2131427369;
			
			// aapt resource value: 0x7f0b000e
			public const int abc_config_prefDialogWidth = 2131427342;
			
			// aapt resource value: 0x7f0b002a
			public const int abc_control_corner_material = 2131427370;
			
			// aapt resource value: 0x7f0b002b
			public const int abc_control_inset_material = 2131427371;
			
			// aapt resource value: 0x7f0b002c
			public const int abc_control_padding_material = 2131427372;
			
			// aapt resource value: 0x7f0b000f
			public const int abc_dialog_fixed_height_major = 2131427343;
			
			// aapt resource value: 0x7f0b0010
			public const int abc_dialog_fixed_height_minor = 2131427344;
			
			// aapt resource value: 0x7f0b0011
			public const int abc_dialog_fixed_width_major = 2131427345;
			
			// aapt resource value: 0x7f0b0012
			public const int abc_dialog_fixed_width_minor = 2131427346;
			
			// aapt resource value: 0x7f0b002d
			public const int abc_dialog_list_padding_bottom_no_buttons = 2131427373;
			
			// aapt resource value: 0x7f0b002e
			public const int abc_dialog_list_padding_top_no_title = 2131427374;
			
			// aapt resource value: 0x7f0b0013
			public const int abc_dialog_min_width_major = 2131427347;
			
			// aapt resource value: 0x7f0b0014
			public const int abc_dialog_min_width_minor = 2131427348;
			
			// aapt resource value: 0x7f0b002f
			public const int abc_dialog_padding_material = 2131427375;
			
			// aapt resource value: 0x7f0b0030
			public const int abc_dialog_padding_top_material = 2131427376;
			
			// aapt resource value: 0x7f0b0031
			public const int abc_dialog_title_divider_material = 2131427377;
			
			// aapt resource value: 0x7f0b0032
			public const int abc_disabled_alpha_material_dark = 2131427378;
			
			// aapt resource value: 0x7f0b0033
			public const int abc_disabled_alpha_material_light = 2131427379;
			
			// aapt resource value: 0x7f0b0034
			public const int abc_dropdownitem_icon_width = 2131427380;
			
			// aapt resource value: 0x7f0b0035
			public const int abc_dropdownitem_text_padding_left = 2131427381;
			
			// aapt resource value: 0x7f0b0036
			public const int abc_dropdownitem_text_padding_right = 2131427382;
			
			// aapt resource value: 0x7f0b0037
			public const int abc_edit_text_inset_bottom_material = 2131427383;
			
			// aapt resource value: 0x7f0b0038
			public const int abc_edit_text_inset_horizontal_material = 2131427384;
			
			// aapt resource value: 0x7f0b0039
			public const int abc_edit_text_inset_top_material = 2131427385;
			
			// aapt resource value: 0x7f0b003a
			public const int abc_floating_window_z = 2131427386;
			
			// aapt resource value: 0x7f0b003b
			public const int abc_list_item_padding_horizontal_material = 2131427387;
			
			// aapt resource value: 0x7f0b003c
			public const int abc_panel_menu_list_width = 2131427388;
			
			// aapt resource value: 0x7f0b003d
			public const int abc_progress_bar_height_material = 2131427389;
			
			// aapt resource value: 0x7f0b003e
			public const int abc_search_view_preferred_height = 2131427390;
			
			// aapt resource value: 0x7f0b003f
			public const int abc_search_view_preferred_width = 2131427391;
			
			// aapt resource value: 0x7f0b011e
			public const int abc_search_view_text_min_width = 2131427614;
			
			// aapt resource value: 0x7f0b0040
			public const int abc_seekbar_track_background_height_material = 2131427392;
			
			// aapt resource value: 0x7f0b0041
			public const int abc_seekbar_track_progress_height_material = 2131427393;
			
			// aapt resource value: 0x7f0b0042
			public const int abc_select_dialog_padding_start_material = 2131427394;
			
			// aapt resource value: 0x7f0b0019
			public const int abc_switch_padding = 2131427353;
			
			// aapt resource value: 0x7f0b0043
			public const int abc_text_size_body_1_material = 2131427395;
			
			// aapt resource value: 0x7f0b0044
			public const int abc_text_size_body_2_material = 2131427396;
			
			// aapt resource value: 0x7f0b0045
			public const int abc_text_size_button_material = 2131427397;
			
			// aapt resource value: 0x7f0b0046
			public const int abc_text_size_caption_material = 2131427398;
			
			// aapt resource value: 0x7f0b0047
			public const int abc_text_size_display_1_material = 2131427399;
			
			// aapt resource value: 0x7f0b0048
			public const int abc_text_size_display_2_material = 2131427400;
			
			// aapt resource value: 0x7f0b0049
			public const int abc_text_size_display_3_material = 2131427401;
			
			// aapt resource value: 0x7f0b004a
			public const int abc_text_size_display_4_material = 2131427402;
			
			// aapt resource value: 0x7f0b004b
			public const int abc_text_size_headline_material = 2131427403;
			
			// aapt resource value: 0x7f0b004c
			public const int abc_text_size_large_material = 2131427404;
			
			// aapt resource value: 0x7f0b004d
			public const int abc_text_size_medium_material = 2131427405;
			
			// aapt resource value: 0x7f0b004e
			public const int abc_text_size_menu_header_material = 2131427406;
			
			// aapt resource value: 0x7f0b004f
			public const int abc_text_size_menu_material = 2131427407;
			
			// aapt resource value: 0x7f0b0050
			public const int abc_text_size_small_material = 2131427408;
			
			// aapt resource value: 0x7f0b0051
			public const int abc_text_size_subhead_material = 2131427409;
			
			// aapt resource value: 0x7f0b000c
			public const int abc_text_size_subtitle_material_toolbar = 2131427340;
			
			// aapt resource value: 0x7f0b0052
			public const int abc_text_size_title_material = 2131427410;
			
			// aapt resource value: 0x7f0b000d
			public const int abc_text_size_title_material_toolbar = 2131427341;
			
			// aapt resource value: 0x7f0b0111
			public const int activity_horizontal_margin = 2131427601;
			
			// aapt resource value: 0x7f0b0112
			public const int activity_vertical_margin = 2131427602;
			
			// aapt resource value: 0x7f0b0006
			public const int cardview_compat_inset_shadow = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int cardview_default_elevation = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int cardview_default_radius = 2131427336;
			
			// aapt resource value: 0x7f0b008e
			public const int compat_button_inset_horizontal_material = 2131427470;
			
			// aapt resource value: 0x7f0b008f
			public const int compat_button_inset_vertical_material = 2131427471;
			
			// aapt resource value: 0x7f0b0090
			public const int compat_button_padding_horizontal_material = 2131427472;
			
			// aapt resource value: 0x7f0b0091
			public const int compat_button_padding_vertical_material = 2131427473;
			
			// aapt resource value: 0x7f0b0092
			public const int compat_control_corner_material = 2131427474;
			
			// aapt resource value: 0x7f0b009e
			public const int default_circle_indicator_radius = 2131427486;
			
			// aapt resource value: 0x7f0b009f
			public const int default_circle_indicator_stroke_width = 2131427487;
			
			// aapt resource value: 0x7f0b00fa
			public const int default_line_indicator_gap_width = 2131427578;
			
			// aapt resource value: 0x7f0b00fb
			public const int default_line_indicator_line_width = 2131427579;
			
			// aapt resource value: 0x7f0b00fc
			public const int default_line_indicator_stroke_width = 2131427580;
			
			// aapt resource value: 0x7f0b00a0
			public const int default_title_indicator_clip_padding = 2131427488;
			
			// aapt resource value: 0x7f0b00a2
			public const int default_title_indicator_footer_indicator_height = 2131427490;
			
			// aapt resource value: 0x7f0b00a3
			public const int default_title_indicator_footer_indicator_underline_padding = 2131427491;
			
			// aapt resource value: 0x7f0b00a1
			public const int default_title_indicator_footer_line_height = 2131427489;
			
			// aapt resource value: 0x7f0b00a4
			public const int default_title_indicator_footer_padding = 2131427492;
			
			// aapt resource value: 0x7f0b00a5
			public const int default_title_indicator_text_size = 2131427493;
			
			// aapt resource value: 0x7f0b00a6
			public const int default_title_indicator_title_padding = 2131427494;
			
			// aapt resource value: 0x7f0b00a7
			public const int default_title_indicator_top_padding = 2131427495;
			
			// aapt resource value: 0x7f0b006c
			public const int design_appbar_elevation = 2131427436;
			
			// aapt resource value: 0x7f0b006d
			public const int design_bottom_navigation_active_item_max_width = 2131427437;
			
			// aapt resource value: 0x7f0b006e
			public const int design_bottom_navigation_active_text_size = 2131427438;
			
			// aapt resource value: 0x7f0b006f
			public const int design_bottom_navigation_elevation = 2131427439;
			
			// aapt resource value: 0x7f0b0070
			public const int design_bottom_navigation_height = 2131427440;
			
			// aapt resource value: 0x7f0b0071
			public const int design_bottom_navigation_item_max_width = 2131427441;
			
			// aapt resource value: 0x7f0b0072
			public const int design_bottom_navigation_item_min_width = 2131427442;
			
			// aapt resource value: 0x7f0b0073
			public const int design_bottom_navigation_margin = 2131427443;
			
			// aapt resource value: 0x7f0b0074
			public const int design_bottom_navigation_shadow_height = 2131427444;
			
			// aapt resource value: 0x7f0b0075
			public const int design_bottom_navigation_text_size = 2131427445;
			
			// aapt resource value: 0x7f0b0076
			public const int design_bottom_sheet_modal_elevation = 2131427446;
			
			// aapt resource value: 0x7f0b00fd
			public const int design_bottom_sheet_modal_peek_height = 2131427581;
			
			// aapt resource value: 0x7f0b0077
			public const int design_bottom_sheet_peek_height_min = 2131427447;
			
			// aapt resource value: 0x7f0b0078
			public const int design_fab_border_width = 2131427448;
			
			// aapt resource value: 0x7f0b0079
			public const int design_fab_elevation = 2131427449;
			
			// aapt resource value: 0x7f0b007a
			public const int design_fab_image_size = 2131427450;
			
			// aapt resource value: 0x7f0b007b
			public const int design_fab_size_mini = 2131427451;
			
			// aapt resource value: 0x7f0b007c
			public const int design_fab_size_normal = 2131427452;
			
			// aapt resource value: 0x7f0b007d
			public const int design_fab_translation_z_pressed = 2131427453;
			
			// aapt resource value: 0x7f0b007e
			public const int design_navigation_elevation = 2131427454;
			
			// aapt resource value: 0x7f0b007f
			public const int design_navigation_icon_padding = 2131427455;
			
			// aapt resource value: 0x7f0b0080
			public const int design_navigation_icon_size = 2131427456;
			
			// aapt resource value: 0x7f0b0064
			public const int design_navigation_max_width = 2131427428;
			
			// aapt resource value: 0x7f0b0081
			public const int design_navigation_padding_bottom = 2131427457;
			
			// aapt resource value: 0x7f0b0082
			public const int design_navigation_separator_vertical_padding = 2131427458;
			
			// aapt resource value: 0x7f0b0065
			public const int design_snackbar_action_inline_max_width = 2131427429;
			
			// aapt resource value: 0x7f0b0066
			public const int design_snackbar_background_corner_radius = 2131427430;
			
			// aapt resource value: 0x7f0b0083
			public const int design_snackbar_elevation = 2131427459;
			
			// aapt resource value: 0x7f0b0067
			public const int design_snackbar_extra_spacing_horizontal = 2131427431;
			
			// aapt resource value: 0x7f0b0068
			public const int design_snackbar_max_width = 2131427432;
			
			// aapt resource value: 0x7f0b0069
			public const int design_snackbar_min_width = 2131427433;
			
			// aapt resource value: 0x7f0b0084
			public const int design_snackbar_padding_horizontal = 2131427460;
			
			// aapt resource value: 0x7f0b0085
			public const int design_snackbar_padding_vertical = 2131427461;
			
			// aapt resource value: 0x7f0b006a
			public const int design_snackbar_padding_vertical_2lines = 2131427434;
			
			// aapt resource value: 0x7f0b0086
			public const int design_snackbar_text_size = 2131427462;
			
			// aapt resource value: 0x7f0b0087
			public const int design_tab_max_width = 2131427463;
			
			// aapt resource value: 0x7f0b006b
			public const int design_tab_scrollable_min_width = 2131427435;
			
			// aapt resource value: 0x7f0b0088
			public const int design_tab_text_size = 2131427464;
			
			// aapt resource value: 0x7f0b0089
			public const int design_tab_text_size_2line = 2131427465;
			
			// aapt resource value: 0x7f0b0053
			public const int disabled_alpha_material_dark = 2131427411;
			
			// aapt resource value: 0x7f0b0054
			public const int disabled_alpha_material_light = 2131427412;
			
			// aapt resource value: 0x7f0b00a8
			public const int error_label_spacing = 2131427496;
			
			// aapt resource value: 0x7f0b0116
			public const int fastscroll__bubble_corner = 2131427606;
			
			// aapt resource value: 0x7f0b0117
			public const int fastscroll__bubble_size = 2131427607;
			
			// aapt resource value: 0x7f0b011c
			public const int fastscroll__handle_clickable_width = 2131427612;
			
			// aapt resource value: 0x7f0b0118
			public const int fastscroll__handle_corner = 2131427608;
			
			// aapt resource value: 0x7f0b0119
			public const int fastscroll__handle_height = 2131427609;
			
			// aapt resource value: 0x7f0b011b
			public const int fastscroll__handle_inset = 2131427611;
			
			// aapt resource value: 0x7f0b011d
			public const int fastscroll__handle_padding = 2131427613;
			
			// aapt resource value: 0x7f0b011a
			public const int fastscroll__handle_width = 2131427610;
			
			// aapt resource value: 0x7f0b0000
			public const int fastscroll_default_thickness = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int fastscroll_margin = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int fastscroll_minimum_range = 2131427330;
			
			// aapt resource value: 0x7f0b00a9
			public const int floating_label_bottom_spacing = 2131427497;
			
			// aapt resource value: 0x7f0b00aa
			public const int floating_label_inside_spacing = 2131427498;
			
			// aapt resource value: 0x7f0b00ab
			public const int floating_label_top_spacing = 2131427499;
			
			// aapt resource value: 0x7f0b00fe
			public const int font_size_extra_large = 2131427582;
			
			// aapt resource value: 0x7f0b00ff
			public const int font_size_large = 2131427583;
			
			// aapt resource value: 0x7f0b0100
			public const int font_size_medium = 2131427584;
			
			// aapt resource value: 0x7f0b0101
			public const int font_size_medium_extra = 2131427585;
			
			// aapt resource value: 0x7f0b0102
			public const int font_size_small = 2131427586;
			
			// aapt resource value: 0x7f0b0103
			public const int font_size_small_extra = 2131427587;
			
			// aapt resource value: 0x7f0b0104
			public const int handle_size = 2131427588;
			
			// aapt resource value: 0x7f0b0055
			public const int highlight_alpha_material_colored = 2131427413;
			
			// aapt resource value: 0x7f0b0056
			public const int highlight_alpha_material_dark = 2131427414;
			
			// aapt resource value: 0x7f0b0057
			public const int highlight_alpha_material_light = 2131427415;
			
			// aapt resource value: 0x7f0b0058
			public const int hint_alpha_material_dark = 2131427416;
			
			// aapt resource value: 0x7f0b0059
			public const int hint_alpha_material_light = 2131427417;
			
			// aapt resource value: 0x7f0b005a
			public const int hint_pressed_alpha_material_dark = 2131427418;
			
			// aapt resource value: 0x7f0b005b
			public const int hint_pressed_alpha_material_light = 2131427419;
			
			// aapt resource value: 0x7f0b0105
			public const int item_card_height = 2131427589;
			
			// aapt resource value: 0x7f0b0106
			public const int item_card_img_height = 2131427590;
			
			// aapt resource value: 0x7f0b0107
			public const int item_card_layout_pd_left = 2131427591;
			
			// aapt resource value: 0x7f0b0108
			public const int item_card_layout_pd_right = 2131427592;
			
			// aapt resource value: 0x7f0b0109
			public const int item_card_layout_pd_top = 2131427593;
			
			// aapt resource value: 0x7f0b010a
			public const int item_card_space = 2131427594;
			
			// aapt resource value: 0x7f0b010b
			public const int item_card_width = 2131427595;
			
			// aapt resource value: 0x7f0b010c
			public const int item_snap_img_height = 2131427596;
			
			// aapt resource value: 0x7f0b0003
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int item_touch_helper_swipe_escape_max_velocity = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int item_touch_helper_swipe_escape_velocity = 2131427333;
			
			// aapt resource value: 0x7f0b00ac
			public const int label_text_size = 2131427500;
			
			// aapt resource value: 0x7f0b00d0
			public const int material_drawer_account_header_compact = 2131427536;
			
			// aapt resource value: 0x7f0b00d1
			public const int material_drawer_account_header_dropdown = 2131427537;
			
			// aapt resource value: 0x7f0b00d2
			public const int material_drawer_account_header_dropdown_margin_bottom = 2131427538;
			
			// aapt resource value: 0x7f0b00d3
			public const int material_drawer_account_header_dropdown_padding = 2131427539;
			
			// aapt resource value: 0x7f0b00d4
			public const int material_drawer_account_header_height = 2131427540;
			
			// aapt resource value: 0x7f0b00d5
			public const int material_drawer_account_header_height_compact = 2131427541;
			
			// aapt resource value: 0x7f0b00d6
			public const int material_drawer_account_header_horizontal_bottom = 2131427542;
			
			// aapt resource value: 0x7f0b00d7
			public const int material_drawer_account_header_horizontal_top = 2131427543;
			
			// aapt resource value: 0x7f0b00d8
			public const int material_drawer_account_header_secondary = 2131427544;
			
			// aapt resource value: 0x7f0b00d9
			public const int material_drawer_account_header_selected = 2131427545;
			
			// aapt resource value: 0x7f0b00da
			public const int material_drawer_account_header_text = 2131427546;
			
			// aapt resource value: 0x7f0b00db
			public const int material_drawer_item_padding = 2131427547;
			
			// aapt resource value: 0x7f0b00dc
			public const int material_drawer_item_primary = 2131427548;
			
			// aapt resource value: 0x7f0b00dd
			public const int material_drawer_item_primary_description = 2131427549;
			
			// aapt resource value: 0x7f0b00de
			public const int material_drawer_item_primary_icon = 2131427550;
			
			// aapt resource value: 0x7f0b00df
			public const int material_drawer_item_primary_icon_padding = 2131427551;
			
			// aapt resource value: 0x7f0b00e0
			public const int material_drawer_item_primary_icon_padding_right = 2131427552;
			
			// aapt resource value: 0x7f0b00e1
			public const int material_drawer_item_primary_text = 2131427553;
			
			// aapt resource value: 0x7f0b00e2
			public const int material_drawer_item_profile = 2131427554;
			
			// aapt resource value: 0x7f0b00e3
			public const int material_drawer_item_profile_description = 2131427555;
			
			// aapt resource value: 0x7f0b00e4
			public const int material_drawer_item_profile_icon = 2131427556;
			
			// aapt resource value: 0x7f0b00e5
			public const int material_drawer_item_profile_icon_padding = 2131427557;
			
			// aapt resource value: 0x7f0b00e6
			public const int material_drawer_item_profile_icon_padding_right = 2131427558;
			
			// aapt resource value: 0x7f0b00e7
			public const int material_drawer_item_profile_icon_width = 2131427559;
			
			// aapt resource value: 0x7f0b00e8
			public const int material_drawer_item_profile_setting_icon_padding = 2131427560;
			
			// aapt resource value: 0x7f0b00e9
			public const int material_drawer_item_profile_text = 2131427561;
			
			// aapt resource value: 0x7f0b00ea
			public const int material_drawer_item_secondary = 2131427562;
			
			// aapt resource value: 0x7f0b00eb
			public const int material_drawer_item_secondary_description = 2131427563;
			
			// aapt resource value: 0x7f0b00ec
			public const int material_drawer_item_secondary_extra_text = 2131427564;
			
			// aapt resource value: 0x7f0b00ed
			public const int material_drawer_item_secondary_icon = 2131427565;
			
			// aapt resource value: 0x7f0b00ee
			public const int material_drawer_item_secondary_icon_padding = 2131427566;
			
			// aapt resource value: 0x7f0b00ef
			public const int material_drawer_item_secondary_icon_padding_right = 2131427567;
			
			// aapt resource value: 0x7f0b00f0
			public const int material_drawer_item_secondary_text = 2131427568;
			
			// aapt resource value: 0x7f0b00f1
			public const int material_drawer_item_section_text = 2131427569;
			
			// aapt resource value: 0x7f0b00f2
			public const int material_drawer_margin = 2131427570;
			
			// aapt resource value: 0x7f0b00f3
			public const int material_drawer_padding = 2131427571;
			
			// aapt resource value: 0x7f0b010d
			public const int material_drawer_sticky_footer_elevation = 2131427597;
			
			// aapt resource value: 0x7f0b00cf
			public const int material_drawer_vertical_padding = 2131427535;
			
			// aapt resource value: 0x7f0b00f4
			public const int material_drawer_width = 2131427572;
			
			// aapt resource value: 0x7f0b00f5
			public const int material_mini_drawer_item = 2131427573;
			
			// aapt resource value: 0x7f0b00f6
			public const int material_mini_drawer_item_badge_text = 2131427574;
			
			// aapt resource value: 0x7f0b00f7
			public const int material_mini_drawer_item_icon = 2131427575;
			
			// aapt resource value: 0x7f0b00f8
			public const int material_mini_drawer_item_icon_padding = 2131427576;
			
			// aapt resource value: 0x7f0b00f9
			public const int material_mini_drawer_item_padding = 2131427577;
			
			// aapt resource value: 0x7f0b00b3
			public const int materialize_avatar = 2131427507;
			
			// aapt resource value: 0x7f0b00b4
			public const int materialize_baseline_grid = 2131427508;
			
			// aapt resource value: 0x7f0b00b5
			public const int materialize_baseline_grid_small = 2131427509;
			
			// aapt resource value: 0x7f0b00b6
			public const int materialize_baseline_grid_x10 = 2131427510;
			
			// aapt resource value: 0x7f0b00b7
			public const int materialize_baseline_grid_x2 = 2131427511;
			
			// aapt resource value: 0x7f0b00b8
			public const int materialize_baseline_grid_x3 = 2131427512;
			
			// aapt resource value: 0x7f0b00b9
			public const int materialize_baseline_grid_x4 = 2131427513;
			
			// aapt resource value: 0x7f0b00ba
			public const int materialize_baseline_grid_x5 = 2131427514;
			
			// aapt resource value: 0x7f0b00bb
			public const int materialize_baseline_grid_x6 = 2131427515;
			
			// aapt resource value: 0x7f0b00bc
			public const int materialize_baseline_grid_x7 = 2131427516;
			
			// aapt resource value: 0x7f0b00bd
			public const int materialize_baseline_grid_x8 = 2131427517;
			
			// aapt resource value: 0x7f0b00be
			public const int materialize_baseline_grid_x9 = 2131427518;
			
			// aapt resource value: 0x7f0b00bf
			public const int materialize_content_margin_with_icon = 2131427519;
			
			// aapt resource value: 0x7f0b00c0
			public const int materialize_icon = 2131427520;
			
			// aapt resource value: 0x7f0b00c1
			public const int materialize_listitem = 2131427521;
			
			// aapt resource value: 0x7f0b00c2
			public const int materialize_right_side_icon_margin = 2131427522;
			
			// aapt resource value: 0x7f0b00b1
			public const int materialize_screen_edge = 2131427505;
			
			// aapt resource value: 0x7f0b00c3
			public const int materialize_spacing = 2131427523;
			
			// aapt resource value: 0x7f0b00c4
			public const int materialize_statusbar = 2131427524;
			
			// aapt resource value: 0x7f0b00c5
			public const int materialize_subtitle = 2131427525;
			
			// aapt resource value: 0x7f0b00c6
			public const int materialize_toolbar = 2131427526;
			
			// aapt resource value: 0x7f0b00c7
			public const int materialize_touch_target = 2131427527;
			
			// aapt resource value: 0x7f0b00c8
			public const int materialize_typography_body1 = 2131427528;
			
			// aapt resource value: 0x7f0b00c9
			public const int materialize_typography_body2 = 2131427529;
			
			// aapt resource value: 0x7f0b00ca
			public const int materialize_typography_caption = 2131427530;
			
			// aapt resource value: 0x7f0b00cb
			public const int materialize_typography_display1 = 2131427531;
			
			// aapt resource value: 0x7f0b00cc
			public const int materialize_typography_headline = 2131427532;
			
			// aapt resource value: 0x7f0b00cd
			public const int materialize_typography_subheading = 2131427533;
			
			// aapt resource value: 0x7f0b00ce
			public const int materialize_typography_title = 2131427534;
			
			// aapt resource value: 0x7f0b00ad
			public const int min_content_height = 2131427501;
			
			// aapt resource value: 0x7f0b0115
			public const int nav_header_height = 2131427605;
			
			// aapt resource value: 0x7f0b0114
			public const int nav_header_vertical_spacing = 2131427604;
			
			// aapt resource value: 0x7f0b0113
			public const int navigation_drawer_width = 2131427603;
			
			// aapt resource value: 0x7f0b0093
			public const int notification_action_icon_size = 2131427475;
			
			// aapt resource value: 0x7f0b0094
			public const int notification_action_text_size = 2131427476;
			
			// aapt resource value: 0x7f0b0095
			public const int notification_big_circle_margin = 2131427477;
			
			// aapt resource value: 0x7f0b008b
			public const int notification_content_margin_start = 2131427467;
			
			// aapt resource value: 0x7f0b0096
			public const int notification_large_icon_height = 2131427478;
			
			// aapt resource value: 0x7f0b0097
			public const int notification_large_icon_width = 2131427479;
			
			// aapt resource value: 0x7f0b008c
			public const int notification_main_column_padding_top = 2131427468;
			
			// aapt resource value: 0x7f0b008d
			public const int notification_media_narrow_margin = 2131427469;
			
			// aapt resource value: 0x7f0b0098
			public const int notification_right_icon_size = 2131427480;
			
			// aapt resource value: 0x7f0b008a
			public const int notification_right_side_padding_top = 2131427466;
			
			// aapt resource value: 0x7f0b0099
			public const int notification_small_icon_background_padding = 2131427481;
			
			// aapt resource value: 0x7f0b009a
			public const int notification_small_icon_size_as_large = 2131427482;
			
			// aapt resource value: 0x7f0b009b
			public const int notification_subtext_size = 2131427483;
			
			// aapt resource value: 0x7f0b009c
			public const int notification_top_pad = 2131427484;
			
			// aapt resource value: 0x7f0b009d
			public const int notification_top_pad_large_text = 2131427485;
			
			// aapt resource value: 0x7f0b010e
			public const int panel_img_height = 2131427598;
			
			// aapt resource value: 0x7f0b010f
			public const int panel_img_width = 2131427599;
			
			// aapt resource value: 0x7f0b00ae
			public const int right_left_spinner_padding = 2131427502;
			
			// aapt resource value: 0x7f0b011f
			public const int setup_app_card_margin_bottom = 2131427615;
			
			// aapt resource value: 0x7f0b0120
			public const int setup_app_card_margin_left = 2131427616;
			
			// aapt resource value: 0x7f0b0121
			public const int setup_app_card_margin_right = 2131427617;
			
			// aapt resource value: 0x7f0b0110
			public const int setup_app_card_margin_top = 2131427600;
			
			// aapt resource value: 0x7f0b0122
			public const int setup_app_card_pd = 2131427618;
			
			// aapt resource value: 0x7f0b0123
			public const int setup_app_card_pd_top = 2131427619;
			
			// aapt resource value: 0x7f0b00b2
			public const int tool_bar_top_padding = 2131427506;
			
			// aapt resource value: 0x7f0b005c
			public const int tooltip_corner_radius = 2131427420;
			
			// aapt resource value: 0x7f0b005d
			public const int tooltip_horizontal_padding = 2131427421;
			
			// aapt resource value: 0x7f0b005e
			public const int tooltip_margin = 2131427422;
			
			// aapt resource value: 0x7f0b005f
			public const int tooltip_precise_anchor_extra_offset = 2131427423;
			
			// aapt resource value: 0x7f0b0060
			public const int tooltip_precise_anchor_threshold = 2131427424;
			
			// aapt resource value: 0x7f0b0061
			public const int tooltip_vertical_padding = 2131427425;
			
			// aapt resource value: 0x7f0b0062
			public const int tooltip_y_offset_non_touch = 2131427426;
			
			// aapt resource value: 0x7f0b0063
			public const int tooltip_y_offset_touch = 2131427427;
			
			// aapt resource value: 0x7f0b00af
			public const int underline_bottom_spacing = 2131427503;
			
			// aapt resource value: 0x7f0b00b0
			public const int underline_top_spacing = 2131427504;
			
			static Dimension() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
