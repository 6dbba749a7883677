#pragma warning disable 1591

namespace AndroidTestApp
{
	public partial class Resource
	{
		
		public partial class Id
		{
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			// aapt resource value: 0x7f090000
			public const int google_play_services_version = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int abc_config_activityDefaultDur = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int abc_config_activityShortDur = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int cancel_button_image_alpha = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int config_tooltipAnimTime = 2131296260;
			
			// aapt resource value: 0x7f090005
			public const int design_snackbar_text_max_lines = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int app_bar_elevation_anim_duration = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int bottom_sheet_slide_duration = 2131296263;
			
			// aapt resource value: 0x7f090008
			public const int hide_password_duration = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int show_password_duration = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int status_bar_notification_info_maxnum = 2131296266;
			
			// aapt resource value: 0x7f09000b
			public const int default_circle_indicator_orientation = 2131296267;
			
			// aapt resource value: 0x7f09000c
			public const int default_title_indicator_footer_indicator_style = 2131296268;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_menu_item_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_mode_bar = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_close_item_material = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_activity_chooser_view = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view_list_item = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_alert_dialog_button_bar_material = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_title_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_dialog_title_material = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_expanded_menu_layout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_checkbox = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_icon = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_radio = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_popup_menu_header_item_layout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_popup_menu_item_layout = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_screen_content_include = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_simple = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_simple_overlay_action_mode = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_screen_toolbar = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_search_dropdown_item_icons_2line = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_search_view = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int abc_select_dialog_material = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int action_bar_cart_item_counter = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int action_bar_home = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int action_bar_notification_item_counter = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int activity_base = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int activity_customize_jewellery = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int activity_eraser_main = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int activity_home = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int activity_main = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int activity_splash = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int activity_synctest = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int activity_test = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int card_book_data = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int card_catalog_img = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int card_choose_jewellery_img = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int card_customer_order = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int card_ex_order_category = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int card_ex_order_category_item = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int card_ex_order_image = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int card_home_catalog_img = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int card_home_contact_us = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int card_home_volumn = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int card_jewellery_img = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int card_my_jewellery_img = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int card_order_summery = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int card_orna_collection_img = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int card_selected_jewellery_img = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int card_sub_category = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int card_volume_cat_img = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int content_main = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int crop_image_activity = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int crop_image_view = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int custome_full_screen_image = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int design_bottom_navigation_item = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int design_bottom_sheet_dialog = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int design_layout_snackbar = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int design_layout_snackbar_include = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int design_layout_tab_icon = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int design_layout_tab_text = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int design_menu_item_action_area = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int design_navigation_item = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int design_navigation_item_header = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int design_navigation_item_separator = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int design_navigation_item_subheader = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int design_navigation_menu = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int design_navigation_menu_item = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int design_text_input_password_icon = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int FastScroller = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int filter_main = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int filter_row = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int filter_type_row = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int fragment_about_us = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int fragment_all_jewellery_list = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int fragment_ask_for_mobile_no = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int fragment_bookhome = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int fragment_change_password = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int fragment_comingsoon = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int fragment_crop_ornament = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int fragment_customer_prefs = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int fragment_ex_od = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int fragment_feedback = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int fragment_form = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int fragment_full_screen_detail = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int fragment_full_screen_img_main = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int fragment_full_view_image = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int fragment_home = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int fragment_image_pager = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int fragment_jewellery_detail = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int fragment_login = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int fragment_manual_setup = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int fragment_offline_order_list = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int fragment_order_cart_list = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int fragment_ornament_collection_list = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int fragment_parchura_order_list = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int fragment_payment_approve = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int fragment_payment_option = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int fragment_plist_order = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int fragment_policy = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int fragment_profile = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int fragment_setting = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int fragment_support = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int fragment_swappable_jewellery_detail = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int fragment_verify_otp = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int fragment_volumedetail_list = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int fragment_volumn_collection_list = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int fragment_webview = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int framgment_my_jewellery = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int include_empty_catalog_list = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int include_empty_favorite_list = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int include_empty_list_view = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int include_empty_my_catalog_list = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int include_empty_shared_catalog_list = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int include_error_list_view = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int item_first_row_offline_orderitem = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int item_row_home_master = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int item_row_offline_order = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int item_row_offline_orderitem = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int item_row_parchuran_orderitem = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int item_row_plist_order = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int item_row_plist_orderitem = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int item_row_sidebar = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int item_row_sidebar_child = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int jewellery_detail_full_view_page = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int jewellery_detail_page = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int layout_loading_item = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int layout_radio_dialogue = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int layout_total_order_item = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int Main = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int material_drawer = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int material_drawer_compact_header = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int material_drawer_header = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int material_drawer_item_container = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int material_drawer_item_divider = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int material_drawer_item_mini = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int material_drawer_item_mini_profile = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int material_drawer_item_primary = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int material_drawer_item_profile = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int material_drawer_item_profile_setting = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int material_drawer_item_secondary = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int material_drawer_item_secondary_switch = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int material_drawer_item_secondary_toggle = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int material_drawer_item_section = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int material_drawer_item_switch = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int material_drawer_item_toggle = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int material_drawer_recycler_view = 2130903189;
			
			// aapt resource value: 0x7f030096
			public const int material_drawer_slider = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int materialize = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int nav_header_home = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int notification_action = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int notification_action_tombstone = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int notification_media_action = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int notification_media_cancel_action = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int notification_template_big_media = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int notification_template_big_media_custom = 2130903198;
			
			// aapt resource value: 0x7f03009f
			public const int notification_template_big_media_narrow = 2130903199;
			
			// aapt resource value: 0x7f0300a0
			public const int notification_template_big_media_narrow_custom = 2130903200;
			
			// aapt resource value: 0x7f0300a1
			public const int notification_template_custom_big = 2130903201;
			
			// aapt resource value: 0x7f0300a2
			public const int notification_template_icon_group = 2130903202;
			
			// aapt resource value: 0x7f0300a3
			public const int notification_template_lines_media = 2130903203;
			
			// aapt resource value: 0x7f0300a4
			public const int notification_template_media = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int notification_template_media_custom = 2130903205;
			
			// aapt resource value: 0x7f0300a6
			public const int notification_template_part_chronometer = 2130903206;
			
			// aapt resource value: 0x7f0300a7
			public const int notification_template_part_time = 2130903207;
			
			// aapt resource value: 0x7f0300a8
			public const int pOrderDetailPrompt = 2130903208;
			
			// aapt resource value: 0x7f0300a9
			public const int pOrderPrompt = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int prompts = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int promptsParchuranImage = 2130903211;
			
			// aapt resource value: 0x7f0300ac
			public const int row_item_suggest = 2130903212;
			
			// aapt resource value: 0x7f0300ad
			public const int select_dialog_item_material = 2130903213;
			
			// aapt resource value: 0x7f0300ae
			public const int select_dialog_multichoice_material = 2130903214;
			
			// aapt resource value: 0x7f0300af
			public const int select_dialog_singlechoice_material = 2130903215;
			
			// aapt resource value: 0x7f0300b0
			public const int support_simple_spinner_dropdown_item = 2130903216;
			
			// aapt resource value: 0x7f0300b1
			public const int themed_circles = 2130903217;
			
			// aapt resource value: 0x7f0300b2
			public const int themed_titles = 2130903218;
			
			// aapt resource value: 0x7f0300b3
			public const int tool_bar = 2130903219;
			
			// aapt resource value: 0x7f0300b4
			public const int tooltip = 2130903220;
			
			// aapt resource value: 0x7f0300b5
			public const int vpi__tab = 2130903221;
			
			// aapt resource value: 0x7f0300b6
			public const int alert_parchuran_accessory = 2130903222;
			
			// aapt resource value: 0x7f0300b7
			public const int alert_qty_set_control = 2130903223;
			
			// aapt resource value: 0x7f0300b8
			public const int alert_qty_set_status = 2130903224;
			
			// aapt resource value: 0x7f0300b9
			public const int all_catalogues_type = 2130903225;
			
			// aapt resource value: 0x7f0300ba
			public const int autocomplete_textview = 2130903226;
			
			// aapt resource value: 0x7f0300bb
			public const int base_fragmentactivity = 2130903227;
			
			// aapt resource value: 0x7f0300bc
			public const int brand_collection = 2130903228;
			
			// aapt resource value: 0x7f0300bd
			public const int cart_badge = 2130903229;
			
			// aapt resource value: 0x7f0300be
			public const int catalog_category_square = 2130903230;
			
			// aapt resource value: 0x7f0300bf
			public const int catalog_category_square_1 = 2130903231;
			
			// aapt resource value: 0x7f0300c0
			public const int CatalogDetailFragment = 2130903232;
			
			// aapt resource value: 0x7f0300c1
			public const int cell_loading = 2130903233;
			
			// aapt resource value: 0x7f0300c2
			public const int cell_offline_order = 2130903234;
			
			// aapt resource value: 0x7f0300c3
			public const int cell_offline_order_child = 2130903235;
			
			// aapt resource value: 0x7f0300c4
			public const int cell_product_loader = 2130903236;
			
			// aapt resource value: 0x7f0300c5
			public const int custom_select_title = 2130903237;
			
			// aapt resource value: 0x7f0300c6
			public const int cutom_textview_filter = 2130903238;
			
			// aapt resource value: 0x7f0300c7
			public const int dialog_box_comment = 2130903239;
			
			// aapt resource value: 0x7f0300c8
			public const int dialog_box_parchuran = 2130903240;
			
			// aapt resource value: 0x7f0300c9
			public const int dialog_box_qty_header = 2130903241;
			
			// aapt resource value: 0x7f0300ca
			public const int filter_all_category_detail = 2130903242;
			
			// aapt resource value: 0x7f0300cb
			public const int ForgotPasswordFragment = 2130903243;
			
			// aapt resource value: 0x7f0300cc
			public const int fragment_base = 2130903244;
			
			// aapt resource value: 0x7f0300cd
			public const int fragment_manualsetup = 2130903245;
			
			// aapt resource value: 0x7f0300ce
			public const int fragment_OnlineOrder = 2130903246;
			
			// aapt resource value: 0x7f0300cf
			public const int fragmentdraftorder = 2130903247;
			
			// aapt resource value: 0x7f0300d0
			public const int FragmentOrderList = 2130903248;
			
			// aapt resource value: 0x7f0300d1
			public const int home_product_cell = 2130903249;
			
			// aapt resource value: 0x7f0300d2
			public const int item_template_infosection = 2130903250;
			
			// aapt resource value: 0x7f0300d3
			public const int item_template_title = 2130903251;
			
			// aapt resource value: 0x7f0300d4
			public const int item_volumn = 2130903252;
			
			// aapt resource value: 0x7f0300d5
			public const int LayoutCollectionsView = 2130903253;
			
			// aapt resource value: 0x7f0300d6
			public const int list_fragment_item_order = 2130903254;
			
			// aapt resource value: 0x7f0300d7
			public const int ListContainer = 2130903255;
			
			// aapt resource value: 0x7f0300d8
			public const int ListItemCheckBox = 2130903256;
			
			// aapt resource value: 0x7f0300d9
			public const int loader_layout = 2130903257;
			
			// aapt resource value: 0x7f0300da
			public const int LoginLayout = 2130903258;
			
			// aapt resource value: 0x7f0300db
			public const int notification_badge = 2130903259;
			
			// aapt resource value: 0x7f0300dc
			public const int OnlineOrderFragment = 2130903260;
			
			// aapt resource value: 0x7f0300dd
			public const int order_detailview = 2130903261;
			
			// aapt resource value: 0x7f0300de
			public const int order_list_row = 2130903262;
			
			// aapt resource value: 0x7f0300df
			public const int order_row = 2130903263;
			
			// aapt resource value: 0x7f0300e0
			public const int OrderCartFragment = 2130903264;
			
			// aapt resource value: 0x7f0300e1
			public const int orders_image_view_item_row = 2130903265;
			
			// aapt resource value: 0x7f0300e2
			public const int orders_row = 2130903266;
			
			// aapt resource value: 0x7f0300e3
			public const int OrderSummaryFragment = 2130903267;
			
			// aapt resource value: 0x7f0300e4
			public const int OrnamentCollectionFragment = 2130903268;
			
			// aapt resource value: 0x7f0300e5
			public const int ParchuranOrderFragment = 2130903269;
			
			// aapt resource value: 0x7f0300e6
			public const int popup_detail_fragment = 2130903270;
			
			// aapt resource value: 0x7f0300e7
			public const int row_jewelry = 2130903271;
			
			// aapt resource value: 0x7f0300e8
			public const int row_loader = 2130903272;
			
			// aapt resource value: 0x7f0300e9
			public const int side_menu_child = 2130903273;
			
			// aapt resource value: 0x7f0300ea
			public const int side_menu_header = 2130903274;
			
			// aapt resource value: 0x7f0300eb
			public const int swipefragment = 2130903275;
			
			// aapt resource value: 0x7f0300ec
			public const int unit_qty_foot = 2130903276;
			
			// aapt resource value: 0x7f0300ed
			public const int unit_qty_row = 2130903277;
			
			// aapt resource value: 0x7f0300ee
			public const int vCollection_view = 2130903278;
			
			// aapt resource value: 0x7f0300ef
			public const int VolumeImageLayout = 2130903279;
			
			// aapt resource value: 0x7f0300f0
			public const int VolumnCollectionFragment = 2130903280;
			
			// aapt resource value: 0x7f0300f1
			public const int VolumnDetailFragment = 2130903281;
			
			// aapt resource value: 0x7f0300f2
			public const int WebViewFragment = 2130903282;
			
			// aapt resource value: 0x7f0300f3
			public const int WizardLayout = 2130903283;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Menu
		{
			
			// aapt resource value: 0x7f100000
			public const int activity_home_drawer = 2131755008;
			
			// aapt resource value: 0x7f100001
			public const int activity_main_menu = 2131755009;
			
			// aapt resource value: 0x7f100002
			public const int activity_trial_menu = 2131755010;
			
			// aapt resource value: 0x7f100003
			public const int crop_image_menu = 2131755011;
			
			// aapt resource value: 0x7f100004
			public const int reference_image_menu = 2131755012;
			
			// aapt resource value: 0x7f100005
			public const int base_menu = 2131755013;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class Raw
		{
			
			// aapt resource value: 0x7f070000
			public const int gtm_analytics = 2131165184;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f080000
			public const int app_name = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int demo_min_label = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int demo_max_label = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int common_google_play_services_unknown_issue = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int common_google_play_services_enable_button = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int common_google_play_services_enable_text = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int common_google_play_services_enable_title = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int common_google_play_services_install_button = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int common_google_play_services_install_text = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int common_google_play_services_install_title = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int common_google_play_services_notification_ticker = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int common_google_play_services_unsupported_text = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int common_google_play_services_update_button = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int common_google_play_services_update_text = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int common_google_play_services_update_title = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int common_google_play_services_updating_text = 2131230735;
			
			// aapt resource value: 0x7f080010
			public const int common_google_play_services_wear_update_text = 2131230736;
			
			// aapt resource value: 0x7f080011
			public const int common_open_on_phone = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int common_signin_button_text = 2131230738;
			
			// aapt resource value: 0x7f080013
			public const int common_signin_button_text_long = 2131230739;
			
			// aapt resource value: 0x7f080014
			public const int abc_action_bar_home_description = 2131230740;
			
			// aapt resource value: 0x7f080015
			public const int abc_action_bar_up_description = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int abc_action_menu_overflow_description = 2131230742;
			
			// aapt resource value: 0x7f080017
			public const int abc_action_mode_done = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int abc_activity_chooser_view_see_all = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int abc_activitychooserview_choose_application = 2131230745;
			
			// aapt resource value: 0x7f08001a
			public const int abc_capital_off = 2131230746;
			
			// aapt resource value: 0x7f08001b
			public const int abc_capital_on = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public const int abc_search_hint = 2131230748;
			
			// aapt resource value: 0x7f08001d
			public const int abc_searchview_description_clear = 2131230749;
			
			// aapt resource value: 0x7f08001e
			public const int abc_searchview_description_query = 2131230750;
			
			// aapt resource value: 0x7f08001f
			public const int abc_searchview_description_search = 2131230751;
			
			// aapt resource value: 0x7f080020
			public const int abc_searchview_description_submit = 2131230752;
			
			// aapt resource value: 0x7f080021
			public const int abc_searchview_description_voice = 2131230753;
			
			// aapt resource value: 0x7f080022
			public const int abc_shareactionprovider_share_with = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int abc_shareactionprovider_share_with_application = 2131230755;
			
			// aapt resource value: 0x7f080024
			public const int abc_toolbar_collapse_description = 2131230756;
			
			// aapt resource value: 0x7f080025
			public const int search_menu_title = 2131230757;
			
			// aapt resource value: 0x7f080026
			public const int abc_font_family_body_1_material = 2131230758;
			
			// aapt resource value: 0x7f080027
			public const int abc_font_family_body_2_material = 2131230759;
			
			// aapt resource value: 0x7f080028
			public const int abc_font_family_button_material = 2131230760;
			
			// aapt resource value: 0x7f080029
			public const int abc_font_family_caption_material = 2131230761;
			
			// aapt resource value: 0x7f08002a
			public const int abc_font_family_display_1_material = 2131230762;
			
			// aapt resource value: 0x7f08002b
			public const int abc_font_family_display_2_material = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public const int abc_font_family_display_3_material = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int abc_font_family_display_4_material = 2131230765;
			
			// aapt resource value: 0x7f08002e
			public const int abc_font_family_headline_material = 2131230766;
			
			// aapt resource value: 0x7f08002f
			public const int abc_font_family_menu_material = 2131230767;
			
			// aapt resource value: 0x7f080030
			public const int abc_font_family_subhead_material = 2131230768;
			
			// aapt resource value: 0x7f080031
			public const int abc_font_family_title_material = 2131230769;
			
			// aapt resource value: 0x7f080032
			public const int appbar_scrolling_view_behavior = 2131230770;
			
			// aapt resource value: 0x7f080033
			public const int bottom_sheet_behavior = 2131230771;
			
			// aapt resource value: 0x7f080034
			public const int character_counter_pattern = 2131230772;
			
			// aapt resource value: 0x7f080035
			public const int password_toggle_content_description = 2131230773;
			
			// aapt resource value: 0x7f080036
			public const int path_password_eye = 2131230774;
			
			// aapt resource value: 0x7f080037
			public const int path_password_eye_mask_strike_through = 2131230775;
			
			// aapt resource value: 0x7f080038
			public const int path_password_eye_mask_visible = 2131230776;
			
			// aapt resource value: 0x7f080039
			public const int path_password_strike_through = 2131230777;
			
			// aapt resource value: 0x7f08003a
			public const int status_bar_notification_info_overflow = 2131230778;
			
			// aapt resource value: 0x7f08003b
			public const int crop_image_activity_title = 2131230779;
			
			// aapt resource value: 0x7f08003c
			public const int crop_image_menu_crop = 2131230780;
			
			// aapt resource value: 0x7f08003d
			public const int crop_image_menu_flip = 2131230781;
			
			// aapt resource value: 0x7f08003e
			public const int crop_image_menu_flip_horizontally = 2131230782;
			
			// aapt resource value: 0x7f08003f
			public const int crop_image_menu_flip_vertically = 2131230783;
			
			// aapt resource value: 0x7f080040
			public const int crop_image_menu_rotate_left = 2131230784;
			
			// aapt resource value: 0x7f080041
			public const int crop_image_menu_rotate_right = 2131230785;
			
			// aapt resource value: 0x7f080042
			public const int pick_image_intent_chooser_title = 2131230786;
			
			// aapt resource value: 0x7f080043
			public const int define_materialize = 2131230787;
			
			// aapt resource value: 0x7f080044
			public const int library_materialize_author = 2131230788;
			
			// aapt resource value: 0x7f080045
			public const int library_materialize_authorWebsite = 2131230789;
			
			// aapt resource value: 0x7f080046
			public const int library_materialize_isOpenSource = 2131230790;
			
			// aapt resource value: 0x7f080047
			public const int library_materialize_libraryDescription = 2131230791;
			
			// aapt resource value: 0x7f080048
			public const int library_materialize_libraryName = 2131230792;
			
			// aapt resource value: 0x7f080049
			public const int library_materialize_libraryVersion = 2131230793;
			
			// aapt resource value: 0x7f08004a
			public const int library_materialize_libraryWebsite = 2131230794;
			
			// aapt resource value: 0x7f08004b
			public const int library_materialize_licenseId = 2131230795;
			
			// aapt resource value: 0x7f08004c
			public const int library_materialize_owner = 2131230796;
			
			// aapt resource value: 0x7f08004d
			public const int library_materialize_repositoryLink = 2131230797;
			
			// aapt resource value: 0x7f08004e
			public const int library_materialize_year = 2131230798;
			
			// aapt resource value: 0x7f08004f
			public const int define_materialdrawer = 2131230799;
			
			// aapt resource value: 0x7f080050
			public const int library_materialdrawer_author = 2131230800;
			
			// aapt resource value: 0x7f080051
			public const int library_materialdrawer_authorWebsite = 2131230801;
			
			// aapt resource value: 0x7f080052
			public const int library_materialdrawer_isOpenSource = 2131230802;
			
			// aapt resource value: 0x7f080053
			public const int library_materialdrawer_libraryDescription = 2131230803;
			
			// aapt resource value: 0x7f080054
			public const int library_materialdrawer_libraryName = 2131230804;
			
			// aapt resource value: 0x7f080055
			public const int library_materialdrawer_libraryVersion = 2131230805;
			
			// aapt resource value: 0x7f080056
			public const int library_materialdrawer_libraryWebsite = 2131230806;
			
			// aapt resource value: 0x7f080057
			public const int library_materialdrawer_licenseId = 2131230807;
			
			// aapt resource value: 0x7f080058
			public const int library_materialdrawer_owner = 2131230808;
			
			// aapt resource value: 0x7f080059
			public const int library_materialdrawer_repositoryLink = 2131230809;
			
			// aapt resource value: 0x7f08005a
			public const int library_materialdrawer_year = 2131230810;
			
			// aapt resource value: 0x7f08005b
			public const int material_drawer_close = 2131230811;
			
			// aapt resource value: 0x7f08005c
			public const int material_drawer_open = 2131230812;
			
			// aapt resource value: 0x7f08005d
			public const int define_AndroidIconics = 2131230813;
			
			// aapt resource value: 0x7f08005e
			public const int library_AndroidIconics_author = 2131230814;
			
			// aapt resource value: 0x7f08005f
			public const int library_AndroidIconics_authorWebsite = 2131230815;
			
			// aapt resource value: 0x7f080060
			public const int library_AndroidIconics_isOpenSource = 2131230816;
			
			// aapt resource value: 0x7f080061
			public const int library_AndroidIconics_libraryDescription = 2131230817;
			
			// aapt resource value: 0x7f080062
			public const int library_AndroidIconics_libraryName = 2131230818;
			
			// aapt resource value: 0x7f080063
			public const int library_AndroidIconics_libraryVersion = 2131230819;
			
			// aapt resource value: 0x7f080064
			public const int library_AndroidIconics_libraryWebsite = 2131230820;
			
			// aapt resource value: 0x7f080065
			public const int library_AndroidIconics_licenseId = 2131230821;
			
			// aapt resource value: 0x7f080066
			public const int library_AndroidIconics_owner = 2131230822;
			
			// aapt resource value: 0x7f080067
			public const int library_AndroidIconics_repositoryLink = 2131230823;
			
			// aapt resource value: 0x7f080068
			public const int library_AndroidIconics_year = 2131230824;
			
			// aapt resource value: 0x7f080069
			public const int about_us_privacy_policy = 2131230825;
			
			// aapt resource value: 0x7f08006a
			public const int about_us_terms_condition = 2131230826;
			
			// aapt resource value: 0x7f08006b
			public const int action_all_catalog = 2131230827;
			
			// aapt resource value: 0x7f08006c
			public const int action_browse_customize = 2131230828;
			
			// aapt resource value: 0x7f08006d
			public const int action_browse_my_jewellery = 2131230829;
			
			// aapt resource value: 0x7f08006e
			public const int action_content_policy = 2131230830;
			
			// aapt resource value: 0x7f08006f
			public const int action_customization = 2131230831;
			
			// aapt resource value: 0x7f080070
			public const int action_home = 2131230832;
			
			// aapt resource value: 0x7f080071
			public const int action_jewellery_detail = 2131230833;
			
			// aapt resource value: 0x7f080072
			public const int action_jewellery_tag = 2131230834;
			
			// aapt resource value: 0x7f080073
			public const int action_offline_order = 2131230835;
			
			// aapt resource value: 0x7f080074
			public const int action_privacy_policy = 2131230836;
			
			// aapt resource value: 0x7f080075
			public const int action_profile = 2131230837;
			
			// aapt resource value: 0x7f080076
			public const int action_setting = 2131230838;
			
			// aapt resource value: 0x7f080077
			public const int action_terms = 2131230839;
			
			// aapt resource value: 0x7f080078
			public const int action_trial = 2131230840;
			
			// aapt resource value: 0x7f080079
			public const int amount = 2131230841;
			
			// aapt resource value: 0x7f08007a
			public const int app_signup = 2131230842;
			
			// aapt resource value: 0x7f08007b
			public const int bill_number_format = 2131230843;
			
			// aapt resource value: 0x7f08007c
			public const int button_text_add_to_cart = 2131230844;
			
			// aapt resource value: 0x7f08007d
			public const int button_text_browse_jewellery = 2131230845;
			
			// aapt resource value: 0x7f08007e
			public const int button_text_proceed_to_payment = 2131230846;
			
			// aapt resource value: 0x7f08007f
			public const int button_text_remove_from_cart = 2131230847;
			
			// aapt resource value: 0x7f080080
			public const int button_text_save = 2131230848;
			
			// aapt resource value: 0x7f080081
			public const int button_text_try_on = 2131230849;
			
			// aapt resource value: 0x7f080082
			public const int company_site = 2131230850;
			
			// aapt resource value: 0x7f080083
			public const int define_fastadapter = 2131230851;
			
			// aapt resource value: 0x7f080084
			public const int design_no_format = 2131230852;
			
			// aapt resource value: 0x7f080085
			public const int drawer_about_us = 2131230853;
			
			// aapt resource value: 0x7f080086
			public const int drawer_add_account = 2131230854;
			
			// aapt resource value: 0x7f080087
			public const int drawer_bill_book = 2131230855;
			
			// aapt resource value: 0x7f080088
			public const int drawer_collection = 2131230856;
			
			// aapt resource value: 0x7f080089
			public const int drawer_compare = 2131230857;
			
			// aapt resource value: 0x7f08008a
			public const int drawer_customize_jewellery = 2131230858;
			
			// aapt resource value: 0x7f08008b
			public const int drawer_diamond_jewellery = 2131230859;
			
			// aapt resource value: 0x7f08008c
			public const int drawer_favorites = 2131230860;
			
			// aapt resource value: 0x7f08008d
			public const int drawer_home = 2131230861;
			
			// aapt resource value: 0x7f08008e
			public const int drawer_jewellery = 2131230862;
			
			// aapt resource value: 0x7f08008f
			public const int drawer_logout = 2131230863;
			
			// aapt resource value: 0x7f080090
			public const int drawer_my_jewellery = 2131230864;
			
			// aapt resource value: 0x7f080091
			public const int drawer_recent = 2131230865;
			
			// aapt resource value: 0x7f080092
			public const int drawer_support = 2131230866;
			
			// aapt resource value: 0x7f080093
			public const int email_footer = 2131230867;
			
			// aapt resource value: 0x7f080094
			public const int err_bank_name = 2131230868;
			
			// aapt resource value: 0x7f080095
			public const int err_city = 2131230869;
			
			// aapt resource value: 0x7f080096
			public const int err_email = 2131230870;
			
			// aapt resource value: 0x7f080097
			public const int err_empty_list = 2131230871;
			
			// aapt resource value: 0x7f080098
			public const int err_error_list = 2131230872;
			
			// aapt resource value: 0x7f080099
			public const int err_fname = 2131230873;
			
			// aapt resource value: 0x7f08009a
			public const int err_jeweller_name = 2131230874;
			
			// aapt resource value: 0x7f08009b
			public const int err_jeweller_phone_no = 2131230875;
			
			// aapt resource value: 0x7f08009c
			public const int err_lname = 2131230876;
			
			// aapt resource value: 0x7f08009d
			public const int err_neft_id = 2131230877;
			
			// aapt resource value: 0x7f08009e
			public const int err_no_catalog = 2131230878;
			
			// aapt resource value: 0x7f08009f
			public const int err_no_favorite_list = 2131230879;
			
			// aapt resource value: 0x7f0800a0
			public const int err_no_favorites = 2131230880;
			
			// aapt resource value: 0x7f0800a1
			public const int err_no_latest_catalog = 2131230881;
			
			// aapt resource value: 0x7f0800a2
			public const int err_no_my_catalog = 2131230882;
			
			// aapt resource value: 0x7f0800a3
			public const int err_no_new_catalog = 2131230883;
			
			// aapt resource value: 0x7f0800a4
			public const int err_no_new_launch_catalog = 2131230884;
			
			// aapt resource value: 0x7f0800a5
			public const int err_no_shared_catalog = 2131230885;
			
			// aapt resource value: 0x7f0800a6
			public const int err_no_token = 2131230886;
			
			// aapt resource value: 0x7f0800a7
			public const int err_not_empty = 2131230887;
			
			// aapt resource value: 0x7f0800a8
			public const int err_old_password = 2131230888;
			
			// aapt resource value: 0x7f0800a9
			public const int err_otp = 2131230889;
			
			// aapt resource value: 0x7f0800aa
			public const int err_out_of_tray_size = 2131230890;
			
			// aapt resource value: 0x7f0800ab
			public const int err_password = 2131230891;
			
			// aapt resource value: 0x7f0800ac
			public const int err_password_not_match = 2131230892;
			
			// aapt resource value: 0x7f0800ad
			public const int err_phone_no = 2131230893;
			
			// aapt resource value: 0x7f0800ae
			public const int err_pin_code = 2131230894;
			
			// aapt resource value: 0x7f0800af
			public const int err_state = 2131230895;
			
			// aapt resource value: 0x7f0800b0
			public const int err_user_id = 2131230896;
			
			// aapt resource value: 0x7f0800b1
			public const int forgot_pwd = 2131230897;
			
			// aapt resource value: 0x7f0800b2
			public const int forgot_text = 2131230898;
			
			// aapt resource value: 0x7f0800b3
			public const int form_login_option = 2131230899;
			
			// aapt resource value: 0x7f0800b4
			public const int home_favorite_jewellery = 2131230900;
			
			// aapt resource value: 0x7f0800b5
			public const int home_latest_catalog = 2131230901;
			
			// aapt resource value: 0x7f0800b6
			public const int home_new_catalog = 2131230902;
			
			// aapt resource value: 0x7f0800b7
			public const int home_new_launching = 2131230903;
			
			// aapt resource value: 0x7f0800b8
			public const int jewellery_counter = 2131230904;
			
			// aapt resource value: 0x7f0800b9
			public const int library_fastadapter_author = 2131230905;
			
			// aapt resource value: 0x7f0800ba
			public const int library_fastadapter_authorWebsite = 2131230906;
			
			// aapt resource value: 0x7f0800bb
			public const int library_fastadapter_isOpenSource = 2131230907;
			
			// aapt resource value: 0x7f0800bc
			public const int library_fastadapter_libraryDescription = 2131230908;
			
			// aapt resource value: 0x7f0800bd
			public const int library_fastadapter_libraryName = 2131230909;
			
			// aapt resource value: 0x7f0800be
			public const int library_fastadapter_libraryVersion = 2131230910;
			
			// aapt resource value: 0x7f0800bf
			public const int library_fastadapter_libraryWebsite = 2131230911;
			
			// aapt resource value: 0x7f0800c0
			public const int library_fastadapter_licenseId = 2131230912;
			
			// aapt resource value: 0x7f0800c1
			public const int library_fastadapter_owner = 2131230913;
			
			// aapt resource value: 0x7f0800c2
			public const int library_fastadapter_repositoryLink = 2131230914;
			
			// aapt resource value: 0x7f0800c3
			public const int library_fastadapter_year = 2131230915;
			
			// aapt resource value: 0x7f0800c4
			public const int msg_cash_payment = 2131230916;
			
			// aapt resource value: 0x7f0800c5
			public const int msg_cash_payment_note = 2131230917;
			
			// aapt resource value: 0x7f0800c6
			public const int msg_check_payment = 2131230918;
			
			// aapt resource value: 0x7f0800c7
			public const int msg_check_payment_note = 2131230919;
			
			// aapt resource value: 0x7f0800c8
			public const int msg_empty_selected_jewellery_panel = 2131230920;
			
			// aapt resource value: 0x7f0800c9
			public const int msg_invalid_session = 2131230921;
			
			// aapt resource value: 0x7f0800ca
			public const int msg_otp = 2131230922;
			
			// aapt resource value: 0x7f0800cb
			public const int msg_otp_2 = 2131230923;
			
			// aapt resource value: 0x7f0800cc
			public const int msg_return_eraser = 2131230924;
			
			// aapt resource value: 0x7f0800cd
			public const int msg_save_jewellery = 2131230925;
			
			// aapt resource value: 0x7f0800ce
			public const int msg_user_already_logged_in = 2131230926;
			
			// aapt resource value: 0x7f0800cf
			public const int otp_resend = 2131230927;
			
			// aapt resource value: 0x7f0800d0
			public const int otp_resend_button = 2131230928;
			
			// aapt resource value: 0x7f0800d1
			public const int otp_verify = 2131230929;
			
			// aapt resource value: 0x7f0800d2
			public const int please_wait = 2131230930;
			
			// aapt resource value: 0x7f0800d3
			public const int prefs_ad_nana = 2131230931;
			
			// aapt resource value: 0x7f0800d4
			public const int prefs_ad_vigat = 2131230932;
			
			// aapt resource value: 0x7f0800d5
			public const int prefs_ad_volor = 2131230933;
			
			// aapt resource value: 0x7f0800d6
			public const int prefs_imp_note = 2131230934;
			
			// aapt resource value: 0x7f0800d7
			public const int prefs_kundan = 2131230935;
			
			// aapt resource value: 0x7f0800d8
			public const int prefs_latakan = 2131230936;
			
			// aapt resource value: 0x7f0800d9
			public const int prefs_loop = 2131230937;
			
			// aapt resource value: 0x7f0800da
			public const int prefs_mina_detail = 2131230938;
			
			// aapt resource value: 0x7f0800db
			public const int prefs_other_note = 2131230939;
			
			// aapt resource value: 0x7f0800dc
			public const int prefs_patch_bhungali = 2131230940;
			
			// aapt resource value: 0x7f0800dd
			public const int prefs_rohdium = 2131230941;
			
			// aapt resource value: 0x7f0800de
			public const int press_back_again = 2131230942;
			
			// aapt resource value: 0x7f0800df
			public const int setting_ip_add = 2131230943;
			
			// aapt resource value: 0x7f0800e0
			public const int setting_max_jewellery_limit = 2131230944;
			
			// aapt resource value: 0x7f0800e1
			public const int setting_orderbook_backup_msg = 2131230945;
			
			// aapt resource value: 0x7f0800e2
			public const int setting_restore_orderbook_msg = 2131230946;
			
			// aapt resource value: 0x7f0800e3
			public const int setting_trial_tray_size = 2131230947;
			
			// aapt resource value: 0x7f0800e4
			public const int sign_in = 2131230948;
			
			// aapt resource value: 0x7f0800e5
			public const int sign_up = 2131230949;
			
			// aapt resource value: 0x7f0800e6
			public const int sign_up_condition = 2131230950;
			
			// aapt resource value: 0x7f0800e7
			public const int text_field = 2131230951;
			
			// aapt resource value: 0x7f0800e8
			public const int text_field_double = 2131230952;
			
			// aapt resource value: 0x7f0800e9
			public const int text_field_int = 2131230953;
			
			// aapt resource value: 0x7f0800ea
			public const int title_return_eraser = 2131230954;
			
			// aapt resource value: 0x7f0800eb
			public const int title_save_jewellery = 2131230955;
			
			// aapt resource value: 0x7f0800ec
			public const int weight_format = 2131230956;
			
			// aapt resource value: 0x7f0800ed
			public const int weight_format2 = 2131230957;
			
			// aapt resource value: 0x7f0800ee
			public const int navigation_drawer_open = 2131230958;
			
			// aapt resource value: 0x7f0800ef
			public const int navigation_drawer_close = 2131230959;
			
			// aapt resource value: 0x7f0800f0
			public const int action_settings = 2131230960;
			
			// aapt resource value: 0x7f0800f1
			public const int city_prompt = 2131230961;
			
			// aapt resource value: 0x7f0800f2
			public const int state_prompt = 2131230962;
			
			// aapt resource value: 0x7f0800f3
			public const int abc = 2131230963;
			
			// aapt resource value: 0x7f0800f4
			public const int add_to_cart = 2131230964;
			
			// aapt resource value: 0x7f0800f5
			public const int add_to_cart_again = 2131230965;
			
			// aapt resource value: 0x7f0800f6
			public const int countofjewellery = 2131230966;
			
			// aapt resource value: 0x7f0800f7
			public const int design_no = 2131230967;
			
			// aapt resource value: 0x7f0800f8
			public const int double_format = 2131230968;
			
			// aapt resource value: 0x7f0800f9
			public const int email_error = 2131230969;
			
			// aapt resource value: 0x7f0800fa
			public const int err_CompanyName = 2131230970;
			
			// aapt resource value: 0x7f0800fb
			public const int err_mobile = 2131230971;
			
			// aapt resource value: 0x7f0800fc
			public const int err_Name = 2131230972;
			
			// aapt resource value: 0x7f0800fd
			public const int extraLightBlue = 2131230973;
			
			// aapt resource value: 0x7f0800fe
			public const int f = 2131230974;
			
			// aapt resource value: 0x7f0800ff
			public const int f3 = 2131230975;
			
			// aapt resource value: 0x7f080100
			public const int home_starting_code = 2131230976;
			
			// aapt resource value: 0x7f080101
			public const int invalid_password = 2131230977;
			
			// aapt resource value: 0x7f080102
			public const int invalid_username = 2131230978;
			
			// aapt resource value: 0x7f080103
			public const int jewellery_detail = 2131230979;
			
			// aapt resource value: 0x7f080104
			public const int lblPleaseWait = 2131230980;
			
			// aapt resource value: 0x7f080105
			public const int Loading = 2131230981;
			
			// aapt resource value: 0x7f080106
			public const int loading = 2131230982;
			
			// aapt resource value: 0x7f080107
			public const int Loading_sync_data = 2131230983;
			
			// aapt resource value: 0x7f080108
			public const int loadingMsg = 2131230984;
			
			// aapt resource value: 0x7f080109
			public const int loadMsg = 2131230985;
			
			// aapt resource value: 0x7f08010a
			public const int message_Wait = 2131230986;
			
			// aapt resource value: 0x7f08010b
			public const int not_available = 2131230987;
			
			// aapt resource value: 0x7f08010c
			public const int OfflineOrderNameLable = 2131230988;
			
			// aapt resource value: 0x7f08010d
			public const int please_wait___ = 2131230989;
			
			// aapt resource value: 0x7f08010e
			public const int pleaseWait = 2131230990;
			
			// aapt resource value: 0x7f08010f
			public const int string_weight = 2131230991;
			
			// aapt resource value: 0x7f080110
			public const int text_loading = 2131230992;
			
			// aapt resource value: 0x7f080111
			public const int theme_app = 2131230993;
			
			// aapt resource value: 0x7f080112
			public const int total_jewellery = 2131230994;
			
			// aapt resource value: 0x7f080113
			public const int total_weight = 2131230995;
			
			// aapt resource value: 0x7f080114
			public const int two_string_text = 2131230996;
			
			// aapt resource value: 0x7f080115
			public const int txt_double = 2131230997;
			
			// aapt resource value: 0x7f080116
			public const int txt_sr_no = 2131230998;
			
			// aapt resource value: 0x7f080117
			public const int txtSrNo = 2131230999;
			
			// aapt resource value: 0x7f080118
			public const int txtWeight = 2131231000;
			
			// aapt resource value: 0x7f080119
			public const int type_of_jewellery = 2131231001;
			
			// aapt resource value: 0x7f08011a
			public const int weight = 2131231002;
			
			// aapt resource value: 0x7f08011b
			public const int weight_label = 2131231003;
			
			// aapt resource value: 0x7f08011c
			public const int weight_label_2 = 2131231004;
			
			// aapt resource value: 0x7f08011d
			public const int weighttype = 2131231005;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
