#pragma warning disable 1591

namespace WLCP.Android
{
	public partial class Resource
	{
		public class Color
		{
			public const int abc_background_cache_hint_selector_material_dark = 2131427455;

			public const int abc_background_cache_hint_selector_material_light = 2131427456;

			public const int abc_btn_colored_borderless_text_material = 2131427457;

			public const int abc_btn_colored_text_material = 2131427458;

			public const int abc_color_highlight_material = 2131427459;

			public const int abc_hint_foreground_material_dark = 2131427460;

			public const int abc_hint_foreground_material_light = 2131427461;

			public const int abc_input_method_navigation_guard = 2131427332;

			public const int abc_primary_text_disable_only_material_dark = 2131427462;

			public const int abc_primary_text_disable_only_material_light = 2131427463;

			public const int abc_primary_text_material_dark = 2131427464;

			public const int abc_primary_text_material_light = 2131427465;

			public const int abc_search_url_text = 2131427466;

			public const int abc_search_url_text_normal = 2131427333;

			public const int abc_search_url_text_pressed = 2131427334;

			public const int abc_search_url_text_selected = 2131427335;

			public const int abc_secondary_text_material_dark = 2131427467;

			public const int abc_secondary_text_material_light = 2131427468;

			public const int abc_tint_btn_checkable = 2131427469;

			public const int abc_tint_default = 2131427470;

			public const int abc_tint_edittext = 2131427471;

			public const int abc_tint_seek_thumb = 2131427472;

			public const int abc_tint_spinner = 2131427473;

			public const int abc_tint_switch_track = 2131427474;

			public const int accent_material_dark = 2131427336;

			public const int accent_material_light = 2131427337;

			public const int background_floating_material_dark = 2131427338;

			public const int background_floating_material_light = 2131427339;

			public const int background_material_dark = 2131427340;

			public const int background_material_light = 2131427341;

			public const int black = 2131427419;

			public const int black_80 = 2131427450;

			public const int blue = 2131427437;

			public const int bright_foreground_disabled_material_dark = 2131427342;

			public const int bright_foreground_disabled_material_light = 2131427343;

			public const int bright_foreground_inverse_material_dark = 2131427344;

			public const int bright_foreground_inverse_material_light = 2131427345;

			public const int bright_foreground_material_dark = 2131427346;

			public const int bright_foreground_material_light = 2131427347;

			public const int browser_actions_bg_grey = 2131427412;

			public const int browser_actions_divider_color = 2131427413;

			public const int browser_actions_text_color = 2131427414;

			public const int browser_actions_title_color = 2131427415;

			public const int btn_green = 2131427421;

			public const int button_material_dark = 2131427348;

			public const int button_material_light = 2131427349;

			public const int cardview_dark_background = 2131427328;

			public const int cardview_light_background = 2131427329;

			public const int cardview_shadow_end_color = 2131427330;

			public const int cardview_shadow_start_color = 2131427331;

			public const int dorrevia_gray = 2131427454;

			public const int dorrevia_red = 2131427453;

			public const int dark_blue_1 = 2131427438;

			public const int dark_blue_1_extra_transparent = 2131427443;

			public const int dark_blue_1_transparent = 2131427439;

			public const int dark_blue_1_transparent_disabled = 2131427440;

			public const int dark_blue_2 = 2131427447;

			public const int dark_cyan = 2131427451;

			public const int dark_gray_top = 2131427426;

			public const int dark_grey_1_transparent_disabled = 2131427441;

			public const int dark_grey_normal = 2131427445;

			public const int deep_blue = 2131427420;

			public const int design_bottom_navigation_shadow_color = 2131427393;

			public const int design_default_color_primary = 2131427394;

			public const int design_default_color_primary_dark = 2131427395;

			public const int design_error = 2131427475;

			public const int design_fab_shadow_end_color = 2131427396;

			public const int design_fab_shadow_mid_color = 2131427397;

			public const int design_fab_shadow_start_color = 2131427398;

			public const int design_fab_stroke_end_inner_color = 2131427399;

			public const int design_fab_stroke_end_outer_color = 2131427400;

			public const int design_fab_stroke_top_inner_color = 2131427401;

			public const int design_fab_stroke_top_outer_color = 2131427402;

			public const int design_snackbar_background_color = 2131427403;

			public const int design_tint_password_toggle = 2131427476;

			public const int dim_foreground_disabled_material_dark = 2131427350;

			public const int dim_foreground_disabled_material_light = 2131427351;

			public const int dim_foreground_material_dark = 2131427352;

			public const int dim_foreground_material_light = 2131427353;

			public const int error_color_material_dark = 2131427354;

			public const int error_color_material_light = 2131427355;

			public const int foreground_material_dark = 2131427356;

			public const int foreground_material_light = 2131427357;

			public const int green = 2131427449;

			public const int grey_1 = 2131427429;

			public const int grey_2 = 2131427430;

			public const int grey_3 = 2131427431;

			public const int grey_4 = 2131427432;

			public const int grey_4_transparent = 2131427433;

			public const int grey_5 = 2131427434;

			public const int grey_6 = 2131427435;

			public const int grey_transparent = 2131427436;

			public const int highlighted_text_material_dark = 2131427358;

			public const int highlighted_text_material_light = 2131427359;

			public const int lcp_copy_toolbar_btn_item = 2131427477;

			public const int light_dark_gray = 2131427425;

			public const int light_gray = 2131427424;

			public const int light_grey = 2131427452;

			public const int light_grey_1_extra_transparent = 2131427444;

			public const int light_grey_disabled = 2131427442;

			public const int light_grey_secondary = 2131427446;

			public const int material_blue_grey_800 = 2131427360;

			public const int material_blue_grey_900 = 2131427361;

			public const int material_blue_grey_950 = 2131427362;

			public const int material_deep_teal_200 = 2131427363;

			public const int material_deep_teal_500 = 2131427364;

			public const int material_grey_100 = 2131427365;

			public const int material_grey_300 = 2131427366;

			public const int material_grey_50 = 2131427367;

			public const int material_grey_600 = 2131427368;

			public const int material_grey_800 = 2131427369;

			public const int material_grey_850 = 2131427370;

			public const int material_grey_900 = 2131427371;

			public const int mtrl_bottom_nav_colored_item_tint = 2131427478;

			public const int mtrl_bottom_nav_item_tint = 2131427479;

			public const int mtrl_btn_bg_color_disabled = 2131427404;

			public const int mtrl_btn_bg_color_selector = 2131427480;

			public const int mtrl_btn_ripple_color = 2131427481;

			public const int mtrl_btn_stroke_color_selector = 2131427482;

			public const int mtrl_btn_text_btn_ripple_color = 2131427483;

			public const int mtrl_btn_text_color_disabled = 2131427405;

			public const int mtrl_btn_text_color_selector = 2131427484;

			public const int mtrl_btn_transparent_bg_color = 2131427406;

			public const int mtrl_chip_background_color = 2131427485;

			public const int mtrl_chip_close_icon_tint = 2131427486;

			public const int mtrl_chip_ripple_color = 2131427487;

			public const int mtrl_chip_text_color = 2131427488;

			public const int mtrl_fab_ripple_color = 2131427489;

			public const int mtrl_scrim_color = 2131427407;

			public const int mtrl_tabs_colored_ripple_color = 2131427490;

			public const int mtrl_tabs_icon_color_selector = 2131427491;

			public const int mtrl_tabs_icon_color_selector_colored = 2131427492;

			public const int mtrl_tabs_legacy_text_color_selector = 2131427493;

			public const int mtrl_tabs_ripple_color = 2131427494;

			public const int mtrl_text_btn_text_color_selector = 2131427495;

			public const int mtrl_textinput_default_box_stroke_color = 2131427408;

			public const int mtrl_textinput_disabled_color = 2131427409;

			public const int mtrl_textinput_filled_box_default_background_color = 2131427410;

			public const int mtrl_textinput_hovered_box_stroke_color = 2131427411;

			public const int notification_action_color_filter = 2131427416;

			public const int notification_icon_bg_color = 2131427417;

			public const int notification_material_background_media_default_color = 2131427392;

			public const int primary_dark_material_dark = 2131427372;

			public const int primary_dark_material_light = 2131427373;

			public const int primary_gray = 2131427423;

			public const int primary_gray_80_transparent = 2131427427;

			public const int primary_material_dark = 2131427374;

			public const int primary_material_light = 2131427375;

			public const int primary_text_default_material_dark = 2131427376;

			public const int primary_text_default_material_light = 2131427377;

			public const int primary_text_disabled_material_dark = 2131427378;

			public const int primary_text_disabled_material_light = 2131427379;

			public const int red = 2131427448;

			public const int ripple_material_dark = 2131427380;

			public const int ripple_material_light = 2131427381;

			public const int secondary_text_default_material_dark = 2131427382;

			public const int secondary_text_default_material_light = 2131427383;

			public const int secondary_text_disabled_material_dark = 2131427384;

			public const int secondary_text_disabled_material_light = 2131427385;

			public const int sidemenu_black = 2131427422;

			public const int switch_thumb_disabled_material_dark = 2131427386;

			public const int switch_thumb_disabled_material_light = 2131427387;

			public const int switch_thumb_material_dark = 2131427496;

			public const int switch_thumb_material_light = 2131427497;

			public const int switch_thumb_normal_material_dark = 2131427388;

			public const int switch_thumb_normal_material_light = 2131427389;

			public const int tooltip_background_dark = 2131427390;

			public const int tooltip_background_light = 2131427391;

			public const int transparent = 2131427418;

			public const int white = 2131427428;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color()
			{
			}
		}
		
		public class Dimension
		{
			public const int abc_action_bar_content_inset_material = 2131230740;

			public const int abc_action_bar_content_inset_with_nav = 2131230741;

			public const int abc_action_bar_default_height_material = 2131230730;

			public const int abc_action_bar_default_padding_end_material = 2131230742;

			public const int abc_action_bar_default_padding_start_material = 2131230743;

			public const int abc_action_bar_elevation_material = 2131230745;

			public const int abc_action_bar_icon_vertical_padding_material = 2131230746;

			public const int abc_action_bar_overflow_padding_end_material = 2131230747;

			public const int abc_action_bar_overflow_padding_start_material = 2131230748;

			public const int abc_action_bar_stacked_max_height = 2131230749;

			public const int abc_action_bar_stacked_tab_max_width = 2131230750;

			public const int abc_action_bar_subtitle_bottom_margin_material = 2131230751;

			public const int abc_action_bar_subtitle_top_margin_material = 2131230752;

			public const int abc_action_button_min_height_material = 2131230753;

			public const int abc_action_button_min_width_material = 2131230754;

			public const int abc_action_button_min_width_overflow_material = 2131230755;

			public const int abc_alert_dialog_button_bar_height = 2131230729;

			public const int abc_alert_dialog_button_dimen = 2131230756;

			public const int abc_button_inset_horizontal_material = 2131230757;

			public const int abc_button_inset_vertical_material = 2131230758;

			public const int abc_button_padding_horizontal_material = 2131230759;

			public const int abc_button_padding_vertical_material = 2131230760;

			public const int abc_cascading_menus_min_smallest_width = 2131230761;

			public const int abc_config_prefDialogWidth = 2131230733;

			public const int abc_control_corner_material = 2131230762;

			public const int abc_control_inset_material = 2131230763;

			public const int abc_control_padding_material = 2131230764;

			public const int abc_dialog_corner_radius_material = 2131230765;

			public const int abc_dialog_fixed_height_major = 2131230734;

			public const int abc_dialog_fixed_height_minor = 2131230735;

			public const int abc_dialog_fixed_width_major = 2131230736;

			public const int abc_dialog_fixed_width_minor = 2131230737;

			public const int abc_dialog_list_padding_bottom_no_buttons = 2131230766;

			public const int abc_dialog_list_padding_top_no_title = 2131230767;

			public const int abc_dialog_min_width_major = 2131230738;

			public const int abc_dialog_min_width_minor = 2131230739;

			public const int abc_dialog_padding_material = 2131230768;

			public const int abc_dialog_padding_top_material = 2131230769;

			public const int abc_dialog_title_divider_material = 2131230770;

			public const int abc_disabled_alpha_material_dark = 2131230771;

			public const int abc_disabled_alpha_material_light = 2131230772;

			public const int abc_dropdownitem_icon_width = 2131230773;

			public const int abc_dropdownitem_text_padding_left = 2131230774;

			public const int abc_dropdownitem_text_padding_right = 2131230775;

			public const int abc_edit_text_inset_bottom_material = 2131230776;

			public const int abc_edit_text_inset_horizontal_material = 2131230777;

			public const int abc_edit_text_inset_top_material = 2131230778;

			public const int abc_floating_window_z = 2131230779;

			public const int abc_list_item_padding_horizontal_material = 2131230780;

			public const int abc_panel_menu_list_width = 2131230781;

			public const int abc_progress_bar_height_material = 2131230782;

			public const int abc_search_view_preferred_height = 2131230783;

			public const int abc_search_view_preferred_width = 2131230784;

			public const int abc_seekbar_track_background_height_material = 2131230785;

			public const int abc_seekbar_track_progress_height_material = 2131230786;

			public const int abc_select_dialog_padding_start_material = 2131230787;

			public const int abc_switch_padding = 2131230744;

			public const int abc_text_size_body_1_material = 2131230788;

			public const int abc_text_size_body_2_material = 2131230789;

			public const int abc_text_size_button_material = 2131230790;

			public const int abc_text_size_caption_material = 2131230791;

			public const int abc_text_size_display_1_material = 2131230792;

			public const int abc_text_size_display_2_material = 2131230793;

			public const int abc_text_size_display_3_material = 2131230794;

			public const int abc_text_size_display_4_material = 2131230795;

			public const int abc_text_size_headline_material = 2131230796;

			public const int abc_text_size_large_material = 2131230797;

			public const int abc_text_size_medium_material = 2131230798;

			public const int abc_text_size_menu_header_material = 2131230799;

			public const int abc_text_size_menu_material = 2131230800;

			public const int abc_text_size_small_material = 2131230801;

			public const int abc_text_size_subhead_material = 2131230802;

			public const int abc_text_size_subtitle_material_toolbar = 2131230731;

			public const int abc_text_size_title_material = 2131230803;

			public const int abc_text_size_title_material_toolbar = 2131230732;

			public const int body_1_font_size = 2131230979;

			public const int body_2_font_size = 2131230980;

			public const int browser_actions_context_menu_max_width = 2131230917;

			public const int browser_actions_context_menu_min_padding = 2131230918;

			public const int btn_bottom_corner_radius = 2131230972;

			public const int btn_bottom_height = 2131230971;

			public const int btn_bottom_margin_bottom = 2131230974;

			public const int btn_bottom_margin_left = 2131230973;

			public const int btn_close_search_height = 2131230954;

			public const int btn_close_search_margin_right = 2131230957;

			public const int btn_close_search_margin_top = 2131230956;

			public const int btn_close_search_width = 2131230955;

			public const int btn_font_size = 2131230982;

			public const int btn_left_bottom_half_margin_right = 2131230975;

			public const int btn_right_bottom_half_margin_left = 2131230976;

			public const int btn_side_menu_drawable_padding = 2131230947;

			public const int btn_side_menu_height = 2131230945;

			public const int btn_side_menu_padding_left = 2131230946;

			public const int btn_side_menu_width = 2131230944;

			public const int btn_side_menu_without_drawable_padding = 2131230948;

			public const int btn_toolbar_height = 2131230962;

			public const int btn_toolbar_margin = 2131230964;

			public const int btn_toolbar_width = 2131230963;

			public const int caption_font_size = 2131230981;

			public const int cardview_compat_inset_shadow = 2131230726;

			public const int cardview_default_elevation = 2131230727;

			public const int cardview_default_radius = 2131230728;

			public const int compat_button_inset_horizontal_material = 2131230923;

			public const int compat_button_inset_vertical_material = 2131230924;

			public const int compat_button_padding_horizontal_material = 2131230925;

			public const int compat_button_padding_vertical_material = 2131230926;

			public const int compat_control_corner_material = 2131230927;

			public const int compat_notification_large_icon_max_height = 2131230928;

			public const int compat_notification_large_icon_max_width = 2131230929;

			public const int dashboard_content_font_size = 2131230984;

			public const int design_appbar_elevation = 2131230833;

			public const int design_bottom_navigation_active_item_max_width = 2131230834;

			public const int design_bottom_navigation_active_item_min_width = 2131230835;

			public const int design_bottom_navigation_active_text_size = 2131230836;

			public const int design_bottom_navigation_elevation = 2131230837;

			public const int design_bottom_navigation_height = 2131230838;

			public const int design_bottom_navigation_icon_size = 2131230839;

			public const int design_bottom_navigation_item_max_width = 2131230840;

			public const int design_bottom_navigation_item_min_width = 2131230841;

			public const int design_bottom_navigation_margin = 2131230842;

			public const int design_bottom_navigation_shadow_height = 2131230843;

			public const int design_bottom_navigation_text_size = 2131230844;

			public const int design_bottom_sheet_modal_elevation = 2131230845;

			public const int design_bottom_sheet_peek_height_min = 2131230846;

			public const int design_fab_border_width = 2131230847;

			public const int design_fab_elevation = 2131230848;

			public const int design_fab_image_size = 2131230849;

			public const int design_fab_size_mini = 2131230850;

			public const int design_fab_size_normal = 2131230851;

			public const int design_fab_translation_z_hovered_focused = 2131230852;

			public const int design_fab_translation_z_pressed = 2131230853;

			public const int design_navigation_elevation = 2131230854;

			public const int design_navigation_icon_padding = 2131230855;

			public const int design_navigation_icon_size = 2131230856;

			public const int design_navigation_item_horizontal_padding = 2131230857;

			public const int design_navigation_item_icon_padding = 2131230858;

			public const int design_navigation_max_width = 2131230825;

			public const int design_navigation_padding_bottom = 2131230859;

			public const int design_navigation_separator_vertical_padding = 2131230860;

			public const int design_snackbar_action_inline_max_width = 2131230826;

			public const int design_snackbar_background_corner_radius = 2131230827;

			public const int design_snackbar_elevation = 2131230861;

			public const int design_snackbar_extra_spacing_horizontal = 2131230828;

			public const int design_snackbar_max_width = 2131230829;

			public const int design_snackbar_min_width = 2131230830;

			public const int design_snackbar_padding_horizontal = 2131230862;

			public const int design_snackbar_padding_vertical = 2131230863;

			public const int design_snackbar_padding_vertical_2lines = 2131230831;

			public const int design_snackbar_text_size = 2131230864;

			public const int design_tab_max_width = 2131230865;

			public const int design_tab_scrollable_min_width = 2131230832;

			public const int design_tab_text_size = 2131230866;

			public const int design_tab_text_size_2line = 2131230867;

			public const int design_textinput_caption_translate_y = 2131230868;

			public const int disabled_alpha_material_dark = 2131230804;

			public const int disabled_alpha_material_light = 2131230805;

			public const int drivename_marginLeft = 2131230966;

			public const int fastscroll_default_thickness = 2131230720;

			public const int fastscroll_margin = 2131230721;

			public const int fastscroll_minimum_range = 2131230722;

			public const int floating_bubble_height = 2131230999;

			public const int floating_bubble_margin_bottom = 2131231000;

			public const int floating_bubble_width = 2131230998;

			public const int floating_button_bg_margin_right = 2131230994;

			public const int floating_button_bg_max_height = 2131230992;

			public const int floating_button_bg_max_width = 2131230991;

			public const int floating_button_center_distance_x = 2131231004;

			public const int floating_button_center_distance_y = 2131231003;

			public const int floating_button_default_height = 2131230990;

			public const int floating_button_default_width = 2131230989;

			public const int floating_button_distance_long = 2131231001;

			public const int floating_button_left_distance = 2131231002;

			public const int floating_button_left_margin_left = 2131230996;

			public const int floating_button_margin_bottom = 2131230995;

			public const int floating_button_margin_left = 2131230993;

			public const int floating_button_right_margin_right = 2131230997;

			public const int general_margin = 2131230965;

			public const int general_margin_half = 2131230967;

			public const int general_status_bar_direction_margin_right = 2131230969;

			public const int general_status_bar_height = 2131230968;

			public const int highlight_alpha_material_colored = 2131230806;

			public const int highlight_alpha_material_dark = 2131230807;

			public const int highlight_alpha_material_light = 2131230808;

			public const int hint_alpha_material_dark = 2131230809;

			public const int hint_alpha_material_light = 2131230810;

			public const int hint_pressed_alpha_material_dark = 2131230811;

			public const int hint_pressed_alpha_material_light = 2131230812;

			public const int item_touch_helper_max_drag_scroll_per_frame = 2131230723;

			public const int item_touch_helper_swipe_escape_max_velocity = 2131230724;

			public const int item_touch_helper_swipe_escape_velocity = 2131230725;

			public const int layout_side_menu_searc_button_margin = 2131230942;

			public const int layout_side_menu_search_device_padding = 2131230941;

			public const int layout_side_menu_width = 2131230943;

			public const int li_side_menu_check_icon_height = 2131230958;

			public const int li_side_menu_check_icon_width = 2131230959;

			public const int li_side_menu_height = 2131230949;

			public const int listrow_01_margin_bottom = 2131230985;

			public const int listrow_03_margin_bottom = 2131230986;

			public const int listrow_04_margin_bottom = 2131230987;

			public const int listrow_09_margin_bottom = 2131230988;

			public const int mtrl_bottomappbar_fabOffsetEndMode = 2131230869;

			public const int mtrl_bottomappbar_fab_cradle_margin = 2131230870;

			public const int mtrl_bottomappbar_fab_cradle_rounded_corner_radius = 2131230871;

			public const int mtrl_bottomappbar_fab_cradle_vertical_offset = 2131230872;

			public const int mtrl_bottomappbar_height = 2131230873;

			public const int mtrl_btn_corner_radius = 2131230874;

			public const int mtrl_btn_dialog_btn_min_width = 2131230875;

			public const int mtrl_btn_disabled_elevation = 2131230876;

			public const int mtrl_btn_disabled_z = 2131230877;

			public const int mtrl_btn_elevation = 2131230878;

			public const int mtrl_btn_focused_z = 2131230879;

			public const int mtrl_btn_hovered_z = 2131230880;

			public const int mtrl_btn_icon_btn_padding_left = 2131230881;

			public const int mtrl_btn_icon_padding = 2131230882;

			public const int mtrl_btn_inset = 2131230883;

			public const int mtrl_btn_letter_spacing = 2131230884;

			public const int mtrl_btn_padding_bottom = 2131230885;

			public const int mtrl_btn_padding_left = 2131230886;

			public const int mtrl_btn_padding_right = 2131230887;

			public const int mtrl_btn_padding_top = 2131230888;

			public const int mtrl_btn_pressed_z = 2131230889;

			public const int mtrl_btn_stroke_size = 2131230890;

			public const int mtrl_btn_text_btn_icon_padding = 2131230891;

			public const int mtrl_btn_text_btn_padding_left = 2131230892;

			public const int mtrl_btn_text_btn_padding_right = 2131230893;

			public const int mtrl_btn_text_size = 2131230894;

			public const int mtrl_btn_z = 2131230895;

			public const int mtrl_card_elevation = 2131230896;

			public const int mtrl_card_spacing = 2131230897;

			public const int mtrl_chip_pressed_translation_z = 2131230898;

			public const int mtrl_chip_text_size = 2131230899;

			public const int mtrl_fab_elevation = 2131230900;

			public const int mtrl_fab_translation_z_hovered_focused = 2131230901;

			public const int mtrl_fab_translation_z_pressed = 2131230902;

			public const int mtrl_navigation_elevation = 2131230903;

			public const int mtrl_navigation_item_horizontal_padding = 2131230904;

			public const int mtrl_navigation_item_icon_padding = 2131230905;

			public const int mtrl_snackbar_background_corner_radius = 2131230906;

			public const int mtrl_snackbar_margin = 2131230907;

			public const int mtrl_textinput_box_bottom_offset = 2131230908;

			public const int mtrl_textinput_box_corner_radius_medium = 2131230909;

			public const int mtrl_textinput_box_corner_radius_small = 2131230910;

			public const int mtrl_textinput_box_label_cutout_padding = 2131230911;

			public const int mtrl_textinput_box_padding_end = 2131230912;

			public const int mtrl_textinput_box_stroke_width_default = 2131230913;

			public const int mtrl_textinput_box_stroke_width_focused = 2131230914;

			public const int mtrl_textinput_outline_box_expanded_padding = 2131230915;

			public const int mtrl_toolbar_default_height = 2131230916;

			public const int notification_action_icon_size = 2131230930;

			public const int notification_action_text_size = 2131230931;

			public const int notification_big_circle_margin = 2131230932;

			public const int notification_content_margin_start = 2131230920;

			public const int notification_large_icon_height = 2131230933;

			public const int notification_large_icon_width = 2131230934;

			public const int notification_main_column_padding_top = 2131230921;

			public const int notification_media_narrow_margin = 2131230922;

			public const int notification_right_icon_size = 2131230935;

			public const int notification_right_side_padding_top = 2131230919;

			public const int notification_small_icon_background_padding = 2131230936;

			public const int notification_small_icon_size_as_large = 2131230937;

			public const int notification_subtext_size = 2131230938;

			public const int notification_top_pad = 2131230939;

			public const int notification_top_pad_large_text = 2131230940;

			public const int paragraph_font_size = 2131230983;

			public const int param_edit_array_page_indicator_margin_bottom = 2131231006;

			public const int param_edit_widget_margin_bottom = 2131231005;

			public const int plot_border_thickness = 2131231030;

			public const int plot_grid_thickness = 2131231031;

			public const int plot_number_fontsize = 2131231032;

			public const int plot_thickness = 2131231029;

			public const int progressbar_height = 2131231008;

			public const int progressbar_width = 2131231007;

			public const int search_field_height = 2131230951;

			public const int search_field_margin_right = 2131230952;

			public const int search_field_margin_top = 2131230953;

			public const int search_field_padding = 2131230950;

			public const int small_icon_outer_margin = 2131230970;

			public const int status_arc_height = 2131231011;

			public const int status_arc_height_top = 2131231013;

			public const int status_arc_margin_top = 2131231016;

			public const int status_arc_thickness = 2131231015;

			public const int status_arc_thickness_top = 2131231014;

			public const int status_arc_width = 2131231010;

			public const int status_arc_width_top = 2131231012;

			public const int status_circle_height = 2131231020;

			public const int status_circle_inner_thickness = 2131231022;

			public const int status_circle_thickness = 2131231021;

			public const int status_circle_width = 2131231019;

			public const int status_grid_bot_item_height = 2131231024;

			public const int status_grid_item_height = 2131231025;

			public const int status_grid_item_horizontal_padding = 2131231027;

			public const int status_grid_item_title_height = 2131231026;

			public const int status_grid_offset = 2131231009;

			public const int status_grid_top_item_height = 2131231023;

			public const int status_rect_height = 2131231018;

			public const int status_rect_width = 2131231017;

			public const int status_visual_choice_item_height = 2131231028;

			public const int subheading_font_size = 2131230978;

			public const int subtitle_corner_radius = 2131230821;

			public const int subtitle_outline_width = 2131230822;

			public const int subtitle_shadow_offset = 2131230823;

			public const int subtitle_shadow_radius = 2131230824;

			public const int title_font_size = 2131230977;

			public const int toolbar_dropshadow_height = 2131230961;

			public const int toolbar_height = 2131230960;

			public const int tooltip_corner_radius = 2131230813;

			public const int tooltip_horizontal_padding = 2131230814;

			public const int tooltip_margin = 2131230815;

			public const int tooltip_precise_anchor_extra_offset = 2131230816;

			public const int tooltip_precise_anchor_threshold = 2131230817;

			public const int tooltip_vertical_padding = 2131230818;

			public const int tooltip_y_offset_non_touch = 2131230819;

			public const int tooltip_y_offset_touch = 2131230820;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Dimension()
			{
			}
		}
	}
}
#pragma warning restore 1591
