#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("WLCP.Android.Resource", IsApplication=true)]

namespace WLCP.Android
{
	
	
	/// <summary>
	///  Fake Resource class
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource
    {
        
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public static void UpdateIdValues()
        {
            global::Xamarin.Essentials.Resource.Attribute.alpha = 2130772433;
            global::Xamarin.Essentials.Resource.Attribute.coordinatorLayoutStyle = 2130772424;
            global::Xamarin.Essentials.Resource.Attribute.font = 2130772441;
            global::Xamarin.Essentials.Resource.Attribute.fontProviderAuthority = 2130772434;
            global::Xamarin.Essentials.Resource.Attribute.fontProviderCerts = 2130772437;
            global::Xamarin.Essentials.Resource.Attribute.fontProviderFetchStrategy = 2130772438;
            global::Xamarin.Essentials.Resource.Attribute.fontProviderFetchTimeout = 2130772439;
            global::Xamarin.Essentials.Resource.Attribute.fontProviderPackage = 2130772435;
            global::Xamarin.Essentials.Resource.Attribute.fontProviderQuery = 2130772436;
            global::Xamarin.Essentials.Resource.Attribute.fontStyle = 2130772440;
            global::Xamarin.Essentials.Resource.Attribute.fontVariationSettings = 2130772443;
            global::Xamarin.Essentials.Resource.Attribute.fontWeight = 2130772442;
            global::Xamarin.Essentials.Resource.Attribute.keylines = 2130772425;
            global::Xamarin.Essentials.Resource.Attribute.layout_anchor = 2130772428;
            global::Xamarin.Essentials.Resource.Attribute.layout_anchorGravity = 2130772430;
            global::Xamarin.Essentials.Resource.Attribute.layout_behavior = 2130772427;
            global::Xamarin.Essentials.Resource.Attribute.layout_dodgeInsetEdges = 2130772432;
            global::Xamarin.Essentials.Resource.Attribute.layout_insetEdge = 2130772431;
            global::Xamarin.Essentials.Resource.Attribute.layout_keyline = 2130772429;
            global::Xamarin.Essentials.Resource.Attribute.statusBarBackground = 2130772426;
            global::Xamarin.Essentials.Resource.Attribute.ttcIndex = 2130772444;
            global::Xamarin.Essentials.Resource.Color.browser_actions_bg_grey = 2131427412;
            global::Xamarin.Essentials.Resource.Color.browser_actions_divider_color = 2131427413;
            global::Xamarin.Essentials.Resource.Color.browser_actions_text_color = 2131427414;
            global::Xamarin.Essentials.Resource.Color.browser_actions_title_color = 2131427415;
            global::Xamarin.Essentials.Resource.Color.notification_action_color_filter = 2131427416;
            global::Xamarin.Essentials.Resource.Color.notification_icon_bg_color = 2131427417;
            global::Xamarin.Essentials.Resource.Color.ripple_material_light = 2131427381;
            global::Xamarin.Essentials.Resource.Color.secondary_text_default_material_light = 2131427383;
            global::Xamarin.Essentials.Resource.Dimension.browser_actions_context_menu_max_width = 2131230917;
            global::Xamarin.Essentials.Resource.Dimension.browser_actions_context_menu_min_padding = 2131230918;
            global::Xamarin.Essentials.Resource.Dimension.compat_button_inset_horizontal_material = 2131230923;
            global::Xamarin.Essentials.Resource.Dimension.compat_button_inset_vertical_material = 2131230924;
            global::Xamarin.Essentials.Resource.Dimension.compat_button_padding_horizontal_material = 2131230925;
            global::Xamarin.Essentials.Resource.Dimension.compat_button_padding_vertical_material = 2131230926;
            global::Xamarin.Essentials.Resource.Dimension.compat_control_corner_material = 2131230927;
            global::Xamarin.Essentials.Resource.Dimension.compat_notification_large_icon_max_height = 2131230928;
            global::Xamarin.Essentials.Resource.Dimension.compat_notification_large_icon_max_width = 2131230929;
            global::Xamarin.Essentials.Resource.Dimension.notification_action_icon_size = 2131230930;
            global::Xamarin.Essentials.Resource.Dimension.notification_action_text_size = 2131230931;
            global::Xamarin.Essentials.Resource.Dimension.notification_big_circle_margin = 2131230932;
            global::Xamarin.Essentials.Resource.Dimension.notification_content_margin_start = 2131230920;
            global::Xamarin.Essentials.Resource.Dimension.notification_large_icon_height = 2131230933;
            global::Xamarin.Essentials.Resource.Dimension.notification_large_icon_width = 2131230934;
            global::Xamarin.Essentials.Resource.Dimension.notification_main_column_padding_top = 2131230921;
            global::Xamarin.Essentials.Resource.Dimension.notification_media_narrow_margin = 2131230922;
            global::Xamarin.Essentials.Resource.Dimension.notification_right_icon_size = 2131230935;
            global::Xamarin.Essentials.Resource.Dimension.notification_right_side_padding_top = 2131230919;
            global::Xamarin.Essentials.Resource.Dimension.notification_small_icon_background_padding = 2131230936;
            global::Xamarin.Essentials.Resource.Dimension.notification_small_icon_size_as_large = 2131230937;
            global::Xamarin.Essentials.Resource.Dimension.notification_subtext_size = 2131230938;
            global::Xamarin.Essentials.Resource.Dimension.notification_top_pad = 2131230939;
            global::Xamarin.Essentials.Resource.Dimension.notification_top_pad_large_text = 2131230940;
            global::Xamarin.Essentials.Resource.Drawable.notification_action_background = 2130837716;
            global::Xamarin.Essentials.Resource.Drawable.notification_bg = 2130837717;
            global::Xamarin.Essentials.Resource.Drawable.notification_bg_low = 2130837718;
            global::Xamarin.Essentials.Resource.Drawable.notification_bg_low_normal = 2130837719;
            global::Xamarin.Essentials.Resource.Drawable.notification_bg_low_pressed = 2130837720;
            global::Xamarin.Essentials.Resource.Drawable.notification_bg_normal = 2130837721;
            global::Xamarin.Essentials.Resource.Drawable.notification_bg_normal_pressed = 2130837722;
            global::Xamarin.Essentials.Resource.Drawable.notification_icon_background = 2130837723;
            global::Xamarin.Essentials.Resource.Drawable.notification_template_icon_bg = 2130837749;
            global::Xamarin.Essentials.Resource.Drawable.notification_template_icon_low_bg = 2130837750;
            global::Xamarin.Essentials.Resource.Drawable.notification_tile_bg = 2130837724;
            global::Xamarin.Essentials.Resource.Drawable.notify_panel_notification_icon_bg = 2130837725;
            global::Xamarin.Essentials.Resource.Id.action_container = 2131296648;
            global::Xamarin.Essentials.Resource.Id.action_divider = 2131296655;
            global::Xamarin.Essentials.Resource.Id.action_image = 2131296649;
            global::Xamarin.Essentials.Resource.Id.action_text = 2131296650;
            global::Xamarin.Essentials.Resource.Id.actions = 2131296664;
            global::Xamarin.Essentials.Resource.Id.all = 2131296356;
            global::Xamarin.Essentials.Resource.Id.async = 2131296357;
            global::Xamarin.Essentials.Resource.Id.blocking = 2131296358;
            global::Xamarin.Essentials.Resource.Id.bottom = 2131296324;
            global::Xamarin.Essentials.Resource.Id.browser_actions_header_text = 2131296532;
            global::Xamarin.Essentials.Resource.Id.browser_actions_menu_item_icon = 2131296534;
            global::Xamarin.Essentials.Resource.Id.browser_actions_menu_item_text = 2131296535;
            global::Xamarin.Essentials.Resource.Id.browser_actions_menu_items = 2131296533;
            global::Xamarin.Essentials.Resource.Id.browser_actions_menu_view = 2131296531;
            global::Xamarin.Essentials.Resource.Id.center = 2131296332;
            global::Xamarin.Essentials.Resource.Id.center_horizontal = 2131296337;
            global::Xamarin.Essentials.Resource.Id.center_vertical = 2131296338;
            global::Xamarin.Essentials.Resource.Id.chronometer = 2131296660;
            global::Xamarin.Essentials.Resource.Id.clip_horizontal = 2131296353;
            global::Xamarin.Essentials.Resource.Id.clip_vertical = 2131296354;
            global::Xamarin.Essentials.Resource.Id.end = 2131296311;
            global::Xamarin.Essentials.Resource.Id.fill = 2131296350;
            global::Xamarin.Essentials.Resource.Id.fill_horizontal = 2131296355;
            global::Xamarin.Essentials.Resource.Id.fill_vertical = 2131296339;
            global::Xamarin.Essentials.Resource.Id.forever = 2131296359;
            global::Xamarin.Essentials.Resource.Id.icon = 2131296369;
            global::Xamarin.Essentials.Resource.Id.icon_group = 2131296665;
            global::Xamarin.Essentials.Resource.Id.info = 2131296661;
            global::Xamarin.Essentials.Resource.Id.italic = 2131296360;
            global::Xamarin.Essentials.Resource.Id.left = 2131296340;
            global::Xamarin.Essentials.Resource.Id.line1 = 2131296284;
            global::Xamarin.Essentials.Resource.Id.line3 = 2131296285;
            global::Xamarin.Essentials.Resource.Id.none = 2131296297;
            global::Xamarin.Essentials.Resource.Id.normal = 2131296293;
            global::Xamarin.Essentials.Resource.Id.notification_background = 2131296663;
            global::Xamarin.Essentials.Resource.Id.notification_main_column = 2131296657;
            global::Xamarin.Essentials.Resource.Id.notification_main_column_container = 2131296656;
            global::Xamarin.Essentials.Resource.Id.right = 2131296341;
            global::Xamarin.Essentials.Resource.Id.right_icon = 2131296662;
            global::Xamarin.Essentials.Resource.Id.right_side = 2131296658;
            global::Xamarin.Essentials.Resource.Id.start = 2131296342;
            global::Xamarin.Essentials.Resource.Id.tag_transition_group = 2131296286;
            global::Xamarin.Essentials.Resource.Id.tag_unhandled_key_event_manager = 2131296287;
            global::Xamarin.Essentials.Resource.Id.tag_unhandled_key_listeners = 2131296288;
            global::Xamarin.Essentials.Resource.Id.text = 2131296289;
            global::Xamarin.Essentials.Resource.Id.text2 = 2131296290;
            global::Xamarin.Essentials.Resource.Id.time = 2131296659;
            global::Xamarin.Essentials.Resource.Id.title = 2131296291;
            global::Xamarin.Essentials.Resource.Id.top = 2131296325;
            global::Xamarin.Essentials.Resource.Integer.status_bar_notification_info_maxnum = 2131623950;
            global::Xamarin.Essentials.Resource.Layout.browser_actions_context_menu_page = 2130903091;
            global::Xamarin.Essentials.Resource.Layout.browser_actions_context_menu_row = 2130903092;
            global::Xamarin.Essentials.Resource.Layout.notification_action = 2130903146;
            global::Xamarin.Essentials.Resource.Layout.notification_action_tombstone = 2130903147;
            global::Xamarin.Essentials.Resource.Layout.notification_template_custom_big = 2130903154;
            global::Xamarin.Essentials.Resource.Layout.notification_template_icon_group = 2130903155;
            global::Xamarin.Essentials.Resource.Layout.notification_template_part_chronometer = 2130903159;
            global::Xamarin.Essentials.Resource.Layout.notification_template_part_time = 2130903160;
            global::Xamarin.Essentials.Resource.String.status_bar_notification_info_overflow = 2131492917;
            global::Xamarin.Essentials.Resource.Style.TextAppearance_Compat_Notification = 2131362285;
            global::Xamarin.Essentials.Resource.Style.TextAppearance_Compat_Notification_Info = 2131362286;
            global::Xamarin.Essentials.Resource.Style.TextAppearance_Compat_Notification_Line2 = 2131362291;
            global::Xamarin.Essentials.Resource.Style.TextAppearance_Compat_Notification_Time = 2131362287;
            global::Xamarin.Essentials.Resource.Style.TextAppearance_Compat_Notification_Title = 2131362288;
            global::Xamarin.Essentials.Resource.Style.Widget_Compat_NotificationActionContainer = 2131362289;
            global::Xamarin.Essentials.Resource.Style.Widget_Compat_NotificationActionText = 2131362290;
            global::Xamarin.Essentials.Resource.Style.Widget_Support_CoordinatorLayout = 2131362284;
            global::Xamarin.Essentials.Resource.Xml.xamarin_essentials_fileprovider_file_paths = 2131165185;
            global::Xamarin.Essentials.Resource.Styleable.ColorStateListItem = global::WLCP.Android.Resource.Styleable.ColorStateListItem;
            global::Xamarin.Essentials.Resource.Styleable.ColorStateListItem_alpha = 2;
            global::Xamarin.Essentials.Resource.Styleable.ColorStateListItem_android_alpha = 1;
            global::Xamarin.Essentials.Resource.Styleable.ColorStateListItem_android_color = 0;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout = global::WLCP.Android.Resource.Styleable.CoordinatorLayout;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_keylines = 0;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_statusBarBackground = 1;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_Layout = global::WLCP.Android.Resource.Styleable.CoordinatorLayout_Layout;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_Layout_android_layout_gravity = 0;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_Layout_layout_anchor = 2;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_Layout_layout_anchorGravity = 4;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_Layout_layout_behavior = 1;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_Layout_layout_dodgeInsetEdges = 6;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_Layout_layout_insetEdge = 5;
            global::Xamarin.Essentials.Resource.Styleable.CoordinatorLayout_Layout_layout_keyline = 3;
            global::Xamarin.Essentials.Resource.Styleable.FontFamily = global::WLCP.Android.Resource.Styleable.FontFamily;
            global::Xamarin.Essentials.Resource.Styleable.FontFamily_fontProviderAuthority = 0;
            global::Xamarin.Essentials.Resource.Styleable.FontFamily_fontProviderCerts = 3;
            global::Xamarin.Essentials.Resource.Styleable.FontFamily_fontProviderFetchStrategy = 4;
            global::Xamarin.Essentials.Resource.Styleable.FontFamily_fontProviderFetchTimeout = 5;
            global::Xamarin.Essentials.Resource.Styleable.FontFamily_fontProviderPackage = 1;
            global::Xamarin.Essentials.Resource.Styleable.FontFamily_fontProviderQuery = 2;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont = global::WLCP.Android.Resource.Styleable.FontFamilyFont;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_android_font = 0;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_android_fontStyle = 2;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_android_fontVariationSettings = 4;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_android_fontWeight = 1;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_android_ttcIndex = 3;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_font = 6;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_fontStyle = 5;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_fontVariationSettings = 8;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_fontWeight = 7;
            global::Xamarin.Essentials.Resource.Styleable.FontFamilyFont_ttcIndex = 9;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor = global::WLCP.Android.Resource.Styleable.GradientColor;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_centerColor = 7;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_centerX = 3;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_centerY = 4;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_endColor = 1;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_endX = 10;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_endY = 11;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_gradientRadius = 5;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_startColor = 0;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_startX = 8;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_startY = 9;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_tileMode = 6;
            global::Xamarin.Essentials.Resource.Styleable.GradientColor_android_type = 2;
            global::Xamarin.Essentials.Resource.Styleable.GradientColorItem = global::WLCP.Android.Resource.Styleable.GradientColorItem;
            global::Xamarin.Essentials.Resource.Styleable.GradientColorItem_android_color = 0;
            global::Xamarin.Essentials.Resource.Styleable.GradientColorItem_android_offset = 1;
        }
        
        public partial class Animation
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
            public const int abc_tooltip_enter = 2130968586;
            
            // aapt resource value: 0x7f04000b
            public const int abc_tooltip_exit = 2130968587;
            
            // aapt resource value: 0x7f04000c
            public const int design_bottom_sheet_slide_in = 2130968588;
            
            // aapt resource value: 0x7f04000d
            public const int design_bottom_sheet_slide_out = 2130968589;
            
            // aapt resource value: 0x7f04000e
            public const int design_snackbar_in = 2130968590;
            
            // aapt resource value: 0x7f04000f
            public const int design_snackbar_out = 2130968591;
            
            // aapt resource value: 0x7f040010
            public const int navigation_fade_in = 2130968592;
            
            // aapt resource value: 0x7f040011
            public const int navigation_fade_out = 2130968593;
            
            // aapt resource value: 0x7f040012
            public const int wlcp_floatingbtn_bg_scale_down = 2130968594;
            
            // aapt resource value: 0x7f040013
            public const int wlcp_floatingbtn_bg_scale_up = 2130968595;
            
            // aapt resource value: 0x7f040014
            public const int wlcp_floatingbtn_rotate_left = 2130968596;
            
            // aapt resource value: 0x7f040015
            public const int wlcp_floatingbtn_rotate_right = 2130968597;
            
            // aapt resource value: 0x7f040016
            public const int wlcp_transition_from_left = 2130968598;
            
            // aapt resource value: 0x7f040017
            public const int wlcp_transition_from_right = 2130968599;
            
            // aapt resource value: 0x7f040018
            public const int wlcp_transition_to_left = 2130968600;
            
            // aapt resource value: 0x7f040019
            public const int wlcp_transition_to_right = 2130968601;
            
            // aapt resource value: 0x7f04001a
            public const int anim_fade_in = 2130968602;
            
            // aapt resource value: 0x7f04001b
            public const int anim_fade_out = 2130968603;
            
            // aapt resource value: 0x7f04001c
            public const int slide_in_left = 2130968604;
            
            // aapt resource value: 0x7f04001d
            public const int slide_out_right = 2130968605;
            
            static Animation()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Animation()
            {
            }
        }
        
        public partial class Animator
        {
            
            // aapt resource value: 0x7f050000
            public const int design_appbar_state_list_animator = 2131034112;
            
            // aapt resource value: 0x7f050001
            public const int design_fab_hide_motion_spec = 2131034113;
            
            // aapt resource value: 0x7f050002
            public const int design_fab_show_motion_spec = 2131034114;
            
            // aapt resource value: 0x7f050003
            public const int mtrl_btn_state_list_anim = 2131034115;
            
            // aapt resource value: 0x7f050004
            public const int mtrl_btn_unelevated_state_list_anim = 2131034116;
            
            // aapt resource value: 0x7f050005
            public const int mtrl_chip_state_list_anim = 2131034117;
            
            // aapt resource value: 0x7f050006
            public const int mtrl_fab_hide_motion_spec = 2131034118;
            
            // aapt resource value: 0x7f050007
            public const int mtrl_fab_show_motion_spec = 2131034119;
            
            // aapt resource value: 0x7f050008
            public const int mtrl_fab_transformation_sheet_collapse_spec = 2131034120;
            
            // aapt resource value: 0x7f050009
            public const int mtrl_fab_transformation_sheet_expand_spec = 2131034121;
            
            static Animator()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Animator()
            {
            }
        }
        
        public partial class Array
        {
            
            // aapt resource value: 0x7f0f0001
            public const int languageCode = 2131689473;
            
            // aapt resource value: 0x7f0f0000
            public const int languageName = 2131689472;
            
            static Array()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Array()
            {
            }
        }
        
        public class Boolean
        {
            
            // aapt resource value: 0x7f0d0000
            public const int isTablet = 2131558400;
            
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
            public const int add_bracket_icon = 2130837504;
            
            // aapt resource value: 0x7f020001
            public const int arrow_clockwise = 2130837505;
            
            // aapt resource value: 0x7f020002
            public const int arrow_counter_clockwise = 2130837506;
            
            // aapt resource value: 0x7f020003
            public const int auto = 2130837507;
            
            // aapt resource value: 0x7f020004
            public const int auto_dim = 2130837508;
            
            // aapt resource value: 0x7f020005
            public const int bullet_arrow_red_down = 2130837509;
            
            // aapt resource value: 0x7f020006
            public const int bullet_arrow_red_left = 2130837510;
            
            // aapt resource value: 0x7f020007
            public const int delay_circle = 2130837511;
            
            // aapt resource value: 0x7f020008
            public const int dot_green = 2130837512;
            
            // aapt resource value: 0x7f020009
            public const int dot_orange = 2130837513;
            
            // aapt resource value: 0x7f02000a
            public const int dot_red = 2130837514;
            
            // aapt resource value: 0x7f02000b
            public const int exclamation_mark = 2130837515;
            
            // aapt resource value: 0x7f02000c
            public const int handson = 2130837516;
            
            // aapt resource value: 0x7f02000d
            public const int handson_dim = 2130837517;
            
            // aapt resource value: 0x7f02000e
            public const int ic_alarm_grey600_24dp = 2130837518;
            
            // aapt resource value: 0x7f02000f
            public const int ic_error_grey600_24dp = 2130837519;
            
            // aapt resource value: 0x7f020010
            public const int ic_launcher = 2130837520;
            
            // aapt resource value: 0x7f020011
            public const int icon = 2130837521;
            
            // aapt resource value: 0x7f020012
            public const int icon_nav_close = 2130837522;
            
            // aapt resource value: 0x7f020013
            public const int icon_search = 2130837523;
            
            // aapt resource value: 0x7f020014
            public const int key_pad_icon = 2130837524;
            
            // aapt resource value: 0x7f020015
            public const int large_bar_chart = 2130837525;
            
            // aapt resource value: 0x7f020016
            public const int large_curve_chart = 2130837526;
            
            // aapt resource value: 0x7f020017
            public const int large_step_chart = 2130837527;
            
            // aapt resource value: 0x7f020018
            public const int off_dim = 2130837528;
            
            // aapt resource value: 0x7f020019
            public const int off_dim_locked = 2130837529;
            
            // aapt resource value: 0x7f02001a
            public const int pageIndicatorButton = 2130837530;
            
            // aapt resource value: 0x7f02001b
            public const int plus_icon = 2130837531;
            
            // aapt resource value: 0x7f02001c
            public const int qs_tile_io_alarming = 2130837532;
            
            // aapt resource value: 0x7f02001d
            public const int round_orange = 2130837533;
            
            // aapt resource value: 0x7f02001e
            public const int triangle = 2130837534;
            
            // aapt resource value: 0x7f02001f
            public const int triangle_down = 2130837535;
            
            // aapt resource value: 0x7f020020
            public const int triangle_warning = 2130837536;
            
            // aapt resource value: 0x7f020021
            public const int warning = 2130837537;
            
            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable()
            {
            }
        }
        
        public class String
        {
            
            // aapt resource value: 0x7f0c0000
            public const int ApplicationName = 2131492864;
            
            // aapt resource value: 0x7f0c0001
            public const int connect = 2131492865;
            
            // aapt resource value: 0x7f0c0002
            public const int graph = 2131492866;
            
            // aapt resource value: 0x7f0c0003
            public const int hours_letter = 2131492867;
            
            // aapt resource value: 0x7f0c0004
            public const int milliseconds_letter = 2131492868;
            
            // aapt resource value: 0x7f0c0005
            public const int minutes_letter = 2131492869;
            
            // aapt resource value: 0x7f0c0006
            public const int no_description = 2131492870;
            
            // aapt resource value: 0x7f0c0007
            public const int seconds_letter = 2131492871;
            
            static String()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String()
            {
            }
        }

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
			
			public const int ColorPrimaryDark = 2131427498;

			public const int EdgeBlue = 2131427499;

			public const int grey_tetriary = 2131427500;

			public const int orange_light = 2131427501;

			public const int red_500 = 2131427502;

			public const int rowHeadingLightBlue = 2131427503;

			public const int text_hint_color = 2131427504;

			public const int text_primary = 2131427505;

			public const int colorDefaultBackground = 2131427506;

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
			
			public const int PaddingHorizontalNormal = 2131231033;

			public const int PaddingHorizontalSmall = 2131231034;

			public const int PaddingVerticalSmall = 2131231035;

			public const int activity_horizontal_margin = 2131231036;

			public const int floating_button_background_height = 2131231037;

			public const int floating_button_background_width = 2131231038;

			public const int floating_button_height = 2131231039;

			public const int floating_button_margin = 2131231040;

			public const int floating_button_margin_small = 2131231041;

			public const int floating_button_margin_x = 2131231042;

			public const int floating_button_margin_y = 2131231043;

			public const int floating_button_width = 2131231044;

			public const int medium_margin = 2131231045;

			public const int status_graph_height = 2131231046;

			public const int status_graph_height_offset = 2131231047;

			public const int status_graph_width = 2131231048;

			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Dimension()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f090039
			public const int ALT = 2131296313;
			
			// aapt resource value: 0x7f09009d
			public const int AboutTextView = 2131296413;
			
			// aapt resource value: 0x7f0900a8
			public const int ActivityContentLayout = 2131296424;
			
			// aapt resource value: 0x7f0900a1
			public const int AlarmDetailShareAlarmButton = 2131296417;
			
			// aapt resource value: 0x7f0900a0
			public const int AlarmListView = 2131296416;
			
			// aapt resource value: 0x7f0900a4
			public const int AlarmLogShareAlarmsButton = 2131296420;
			
			// aapt resource value: 0x7f0900a3
			public const int AlarmParamListView = 2131296419;
			
			// aapt resource value: 0x7f0900b3
			public const int AppBarLayout = 2131296435;
			
			// aapt resource value: 0x7f0900b5
			public const int AppBarTitle = 2131296437;
			
			// aapt resource value: 0x7f0900a6
			public const int BaseLayoutFrame = 2131296422;
			
			// aapt resource value: 0x7f090168
			public const int ButtonLinearLayout = 2131296616;
			
			// aapt resource value: 0x7f09010a
			public const int ButtonWrapper = 2131296522;
			
			// aapt resource value: 0x7f09003a
			public const int CTRL = 2131296314;
			
			// aapt resource value: 0x7f090124
			public const int ChangeStatusParemeterContentListView = 2131296548;
			
			// aapt resource value: 0x7f090125
			public const int ChangeStatusparameterVisualRecyclerView = 2131296549;
			
			// aapt resource value: 0x7f0900b8
			public const int ChooseConnectionBottomLine = 2131296440;
			
			// aapt resource value: 0x7f0900b7
			public const int ChooseConnectionTitle = 2131296439;
			
			// aapt resource value: 0x7f0900cc
			public const int ConnectButton = 2131296460;
			
			// aapt resource value: 0x7f0900c5
			public const int ConnectedToTextView = 2131296453;
			
			// aapt resource value: 0x7f090163
			public const int ConnectionHeaderTextView = 2131296611;
			
			// aapt resource value: 0x7f090162
			public const int ConnectionIndicatorImageView = 2131296610;
			
			// aapt resource value: 0x7f0900c3
			public const int ConnectionLayout = 2131296451;
			
			// aapt resource value: 0x7f0900cb
			public const int ConnectionListView = 2131296459;
			
			// aapt resource value: 0x7f0900b6
			public const int ConnectionScrollView = 2131296438;
			
			// aapt resource value: 0x7f090164
			public const int ConnectionSubHeaderTextView = 2131296612;
			
			// aapt resource value: 0x7f0900a5
			public const int ContainerLayout = 2131296421;
			
			// aapt resource value: 0x7f09013f
			public const int DorreviaSideLogo = 2131296575;
			
			// aapt resource value: 0x7f0901a2
			public const int DeleteLabel = 2131296674;
			
			// aapt resource value: 0x7f0900be
			public const int DemoModeRadioButton = 2131296446;
			
			// aapt resource value: 0x7f0900bf
			public const int DemoModeTitle = 2131296447;
			
			// aapt resource value: 0x7f09015c
			public const int DescriptionTextView = 2131296604;
			
			// aapt resource value: 0x7f090158
			public const int DriveNameTextView = 2131296600;
			
			// aapt resource value: 0x7f0901a3
			public const int ExportLabel = 2131296675;
			
			// aapt resource value: 0x7f09003b
			public const int FUNCTION = 2131296315;
			
			// aapt resource value: 0x7f09010d
			public const int FirstPagerWrapper = 2131296525;
			
			// aapt resource value: 0x7f0900ac
			public const int FloatingBubbleImageView = 2131296428;
			
			// aapt resource value: 0x7f0900ab
			public const int FloatingBubbleLayout = 2131296427;
			
			// aapt resource value: 0x7f0900ad
			public const int FloatingBubbleTextView = 2131296429;
			
			// aapt resource value: 0x7f0900b1
			public const int FloatingButton = 2131296433;
			
			// aapt resource value: 0x7f0900a9
			public const int FloatingButtonBackgroundCircle = 2131296425;
			
			// aapt resource value: 0x7f0900b0
			public const int FloatingButtonBottom = 2131296432;
			
			// aapt resource value: 0x7f0900af
			public const int FloatingButtonCenter = 2131296431;
			
			// aapt resource value: 0x7f0900ae
			public const int FloatingButtonTop = 2131296430;
			
			// aapt resource value: 0x7f0900aa
			public const int FloatingButtonsLayout = 2131296426;
			
			// aapt resource value: 0x7f090135
			public const int GeneralStatusBarCaption = 2131296565;
			
			// aapt resource value: 0x7f090136
			public const int GeneralStatusDirectionImageView = 2131296566;
			
			// aapt resource value: 0x7f0900c2
			public const int GetConnectedBottomLine = 2131296450;
			
			// aapt resource value: 0x7f0900c1
			public const int GetConnectedTitle = 2131296449;
			
			// aapt resource value: 0x7f0900cd
			public const int GraphContainer = 2131296461;
			
			// aapt resource value: 0x7f090186
			public const int GraphValueTextView = 2131296646;
			
			// aapt resource value: 0x7f090187
			public const int GraphValueUnitTextView = 2131296647;
			
			// aapt resource value: 0x7f09015f
			public const int IdentifierTextView = 2131296607;
			
			// aapt resource value: 0x7f0901a4
			public const int ImportLabel = 2131296676;
			
			// aapt resource value: 0x7f090167
			public const int IncomingMessageBody = 2131296615;
			
			// aapt resource value: 0x7f090165
			public const int IncomingRootLayout = 2131296613;
			
			// aapt resource value: 0x7f09015d
			public const int IndexTextView = 2131296605;
			
			// aapt resource value: 0x7f0900bc
			public const int InstructionTextView = 2131296444;
			
			// aapt resource value: 0x7f090131
			public const int LCPBackupCancelButton = 2131296561;
			
			// aapt resource value: 0x7f090132
			public const int LCPBackupConfirmButton = 2131296562;
			
			// aapt resource value: 0x7f090130
			public const int LCPBackupFilename = 2131296560;
			
			// aapt resource value: 0x7f09012f
			public const int LCPBackupFilenameHeaderTextView = 2131296559;
			
			// aapt resource value: 0x7f09012e
			public const int LCPBackupListView = 2131296558;
			
			// aapt resource value: 0x7f09012d
			public const int LCPBackupSpinnerHeaderTextView = 2131296557;
			
			// aapt resource value: 0x7f09012c
			public const int LCPBackupViewHeaderTextView = 2131296556;
			
			// aapt resource value: 0x7f0900e0
			public const int LCPCopyButton = 2131296480;
			
			// aapt resource value: 0x7f090172
			public const int LCPCopyHeaderTextView = 2131296626;
			
			// aapt resource value: 0x7f090170
			public const int LCPCopyItemSelectedCheckBox = 2131296624;
			
			// aapt resource value: 0x7f090171
			public const int LCPCopyOptionNameTextView = 2131296625;
			
			// aapt resource value: 0x7f0900dd
			public const int LCPMoreMenuButton = 2131296477;
			
			// aapt resource value: 0x7f0900e1
			public const int LCPRestoreButton = 2131296481;
			
			// aapt resource value: 0x7f090177
			public const int LCPRestoreFilenameTextView = 2131296631;
			
			// aapt resource value: 0x7f090174
			public const int LCPRestoreItemSelectedCheckBox = 2131296628;
			
			// aapt resource value: 0x7f090175
			public const int LCPRestoreItemSelectedRadioButton = 2131296629;
			
			// aapt resource value: 0x7f090173
			public const int LCpCopySummaryTextView = 2131296627;
			
			// aapt resource value: 0x7f0900c9
			public const int LaunchButton = 2131296457;
			
			// aapt resource value: 0x7f0900e8
			public const int LcpBackupOptionsListView = 2131296488;
			
			// aapt resource value: 0x7f0900b9
			public const int LcpRadioButton = 2131296441;
			
			// aapt resource value: 0x7f0900eb
			public const int LegalAcceptButton = 2131296491;
			
			// aapt resource value: 0x7f09009e
			public const int LegalWebView = 2131296414;
			
			// aapt resource value: 0x7f090159
			public const int ListImageView = 2131296601;
			
			// aapt resource value: 0x7f09016f
			public const int ListItemDivider = 2131296623;
			
			// aapt resource value: 0x7f09016b
			public const int ListItemLayout = 2131296619;
			
			// aapt resource value: 0x7f09016e
			public const int ListItemPaddingView = 2131296622;
			
			// aapt resource value: 0x7f09015e
			public const int ListItemRightSideLayout = 2131296606;
			
			// aapt resource value: 0x7f09003c
			public const int META = 2131296316;
			
			// aapt resource value: 0x7f0900d8
			public const int MessagesView = 2131296472;
			
			// aapt resource value: 0x7f0900d1
			public const int MotorSpeedCurrentValueTextView = 2131296465;
			
			// aapt resource value: 0x7f09015a
			public const int NameTextView = 2131296602;
			
			// aapt resource value: 0x7f0900c0
			public const int OfflineConnection = 2131296448;
			
			// aapt resource value: 0x7f0900bb
			public const int OnlineConnection = 2131296443;
			
			// aapt resource value: 0x7f09016a
			public const int OutgoingMessageBody = 2131296618;
			
			// aapt resource value: 0x7f090169
			public const int OutgoingRootLayout = 2131296617;
			
			// aapt resource value: 0x7f09010c
			public const int PagerWrapper = 2131296524;
			
			// aapt resource value: 0x7f09010b
			public const int ParamEditBackButton = 2131296523;
			
			// aapt resource value: 0x7f0900df
			public const int ParamEditButtonLayout = 2131296479;
			
			// aapt resource value: 0x7f0900fb
			public const int ParamEditButtonLayoutParent = 2131296507;
			
			// aapt resource value: 0x7f0900ee
			public const int ParamEditCancelButton = 2131296494;
			
			// aapt resource value: 0x7f0900ef
			public const int ParamEditConfirmButton = 2131296495;
			
			// aapt resource value: 0x7f0900f5
			public const int ParamEditDatePicker = 2131296501;
			
			// aapt resource value: 0x7f0900f4
			public const int ParamEditDatePickerLayout = 2131296500;
			
			// aapt resource value: 0x7f0900f0
			public const int ParamEditFragmentContainer = 2131296496;
			
			// aapt resource value: 0x7f0900fc
			public const int ParamEditGraphButton = 2131296508;
			
			// aapt resource value: 0x7f0900ff
			public const int ParamEditHoursTextView = 2131296511;
			
			// aapt resource value: 0x7f0900f3
			public const int ParamEditInfoContentTextView = 2131296499;
			
			// aapt resource value: 0x7f0900f2
			public const int ParamEditInfoTitleTextView = 2131296498;
			
			// aapt resource value: 0x7f090104
			public const int ParamEditMillisecondsTextView = 2131296516;
			
			// aapt resource value: 0x7f0900fd
			public const int ParamEditMinutesTextView = 2131296509;
			
			// aapt resource value: 0x7f0900f7
			public const int ParamEditName2TextView = 2131296503;
			
			// aapt resource value: 0x7f0900cf
			public const int ParamEditNameTextView = 2131296463;
			
			// aapt resource value: 0x7f090100
			public const int ParamEditNumberPickerHours = 2131296512;
			
			// aapt resource value: 0x7f090103
			public const int ParamEditNumberPickerMilliseconds = 2131296515;
			
			// aapt resource value: 0x7f0900fe
			public const int ParamEditNumberPickerMinutes = 2131296510;
			
			// aapt resource value: 0x7f090101
			public const int ParamEditNumberPickerSeconds = 2131296513;
			
			// aapt resource value: 0x7f0900ed
			public const int ParamEditRadioGroup = 2131296493;
			
			// aapt resource value: 0x7f09010f
			public const int ParamEditRadioGroupFirst = 2131296527;
			
			// aapt resource value: 0x7f090112
			public const int ParamEditRadioGroupSecond = 2131296530;
			
			// aapt resource value: 0x7f090102
			public const int ParamEditSecondsTextView = 2131296514;
			
			// aapt resource value: 0x7f0900d4
			public const int ParamEditSeekBarMax = 2131296468;
			
			// aapt resource value: 0x7f0900d3
			public const int ParamEditSeekBarMin = 2131296467;
			
			// aapt resource value: 0x7f0900f8
			public const int ParamEditTimePicker = 2131296504;
			
			// aapt resource value: 0x7f0900f6
			public const int ParamEditTimePickerLayout = 2131296502;
			
			// aapt resource value: 0x7f0900f1
			public const int ParamEditTopLayout = 2131296497;
			
			// aapt resource value: 0x7f0900fa
			public const int ParamEditUnitTextView = 2131296506;
			
			// aapt resource value: 0x7f0900d0
			public const int ParamEditValueEditText = 2131296464;
			
			// aapt resource value: 0x7f0900d2
			public const int ParamEditValueSeekBar = 2131296466;
			
			// aapt resource value: 0x7f0900f9
			public const int ParamEditValueSpinner = 2131296505;
			
			// aapt resource value: 0x7f0900ec
			public const int ParamEditViewPager = 2131296492;
			
			// aapt resource value: 0x7f09010e
			public const int ParamEditViewPagerFirst = 2131296526;
			
			// aapt resource value: 0x7f090111
			public const int ParamEditViewPagerSecond = 2131296529;
			
			// aapt resource value: 0x7f090105
			public const int ParamListBlinkLedButton = 2131296517;
			
			// aapt resource value: 0x7f090106
			public const int ParamListView = 2131296518;
			
			// aapt resource value: 0x7f090129
			public const int ParameterChangeCancel = 2131296553;
			
			// aapt resource value: 0x7f09012a
			public const int ParameterChangeConfirm = 2131296554;
			
			// aapt resource value: 0x7f0900b2
			public const int ProgressBar = 2131296434;
			
			// aapt resource value: 0x7f0900bd
			public const int RadioButtonSplitterLine = 2131296445;
			
			// aapt resource value: 0x7f0900ba
			public const int RealDeviceTitle = 2131296442;
			
			// aapt resource value: 0x7f09009f
			public const int ResetButton = 2131296415;
			
			// aapt resource value: 0x7f090176
			public const int RestoreRootLayout = 2131296630;
			
			// aapt resource value: 0x7f09003d
			public const int SHIFT = 2131296317;
			
			// aapt resource value: 0x7f09003e
			public const int SYM = 2131296318;
			
			// aapt resource value: 0x7f09013e
			public const int SearchContainerLayout = 2131296574;
			
			// aapt resource value: 0x7f090140
			public const int SearchEditText = 2131296576;
			
			// aapt resource value: 0x7f09014d
			public const int SearchResultIdentifierTextView = 2131296589;
			
			// aapt resource value: 0x7f09014c
			public const int SearchResultLayout = 2131296588;
			
			// aapt resource value: 0x7f09014e
			public const int SearchResultNameTextView = 2131296590;
			
			// aapt resource value: 0x7f090150
			public const int SearchResultPlaceHolderLayout = 2131296592;
			
			// aapt resource value: 0x7f09014f
			public const int SearchResultValueTextView = 2131296591;
			
			// aapt resource value: 0x7f09013d
			public const int SearchTopPaddingView = 2131296573;
			
			// aapt resource value: 0x7f0900c4
			public const int SecondInstruction = 2131296452;
			
			// aapt resource value: 0x7f090110
			public const int SecondPagerWrapper = 2131296528;
			
			// aapt resource value: 0x7f0900da
			public const int SendMessageButton = 2131296474;
			
			// aapt resource value: 0x7f0900d9
			public const int SendMessageEditText = 2131296473;
			
			// aapt resource value: 0x7f09013a
			public const int SideMenu = 2131296570;
			
			// aapt resource value: 0x7f090146
			public const int SideMenuAlarmLogButton = 2131296582;
			
			// aapt resource value: 0x7f090148
			public const int SideMenuAppSettings = 2131296584;
			
			// aapt resource value: 0x7f09014a
			public const int SideMenuChildItemListView = 2131296586;
			
			// aapt resource value: 0x7f090149
			public const int SideMenuDisconnectButton = 2131296585;
			
			// aapt resource value: 0x7f09016c
			public const int SideMenuGroupListView = 2131296620;
			
			// aapt resource value: 0x7f09013b
			public const int SideMenuLayout = 2131296571;
			
			// aapt resource value: 0x7f090147
			public const int SideMenuLcpCopyButton = 2131296583;
			
			// aapt resource value: 0x7f090145
			public const int SideMenuMainMenuButton = 2131296581;
			
			// aapt resource value: 0x7f090151
			public const int SideMenuProgressBar = 2131296593;
			
			// aapt resource value: 0x7f090144
			public const int SideMenuQuickMenuButton = 2131296580;
			
			// aapt resource value: 0x7f090142
			public const int SideMenuRadioGroup = 2131296578;
			
			// aapt resource value: 0x7f09014b
			public const int SideMenuSearchLayout = 2131296587;
			
			// aapt resource value: 0x7f090143
			public const int SideMenuStatusButton = 2131296579;
			
			// aapt resource value: 0x7f09013c
			public const int SideMenuToolBar = 2131296572;
			
			// aapt resource value: 0x7f09017d
			public const int StatusArcGraphLayout = 2131296637;
			
			// aapt resource value: 0x7f0900a7
			public const int StatusBarLayout = 2131296423;
			
			// aapt resource value: 0x7f090137
			public const int StatusBarTextView1 = 2131296567;
			
			// aapt resource value: 0x7f090138
			public const int StatusBarTextView2 = 2131296568;
			
			// aapt resource value: 0x7f090139
			public const int StatusBarTextView3 = 2131296569;
			
			// aapt resource value: 0x7f090181
			public const int StatusCircleGraphLayout = 2131296641;
			
			// aapt resource value: 0x7f090179
			public const int StatusContentHolderLayout = 2131296633;
			
			// aapt resource value: 0x7f09017f
			public const int StatusGraphArchShape = 2131296639;
			
			// aapt resource value: 0x7f09017e
			public const int StatusGraphArchShapeBg = 2131296638;
			
			// aapt resource value: 0x7f090180
			public const int StatusGraphArchShapeFront = 2131296640;
			
			// aapt resource value: 0x7f090182
			public const int StatusGraphCircleShape = 2131296642;
			
			// aapt resource value: 0x7f090108
			public const int StatusGraphLayout = 2131296520;
			
			// aapt resource value: 0x7f09017c
			public const int StatusGraphRectShape = 2131296636;
			
			// aapt resource value: 0x7f09017b
			public const int StatusGraphRectShapeBg = 2131296635;
			
			// aapt resource value: 0x7f090183
			public const int StatusGridDirectionImageView = 2131296643;
			
			// aapt resource value: 0x7f090178
			public const int StatusGridItemMainLayout = 2131296632;
			
			// aapt resource value: 0x7f090185
			public const int StatusHelperLayout = 2131296645;
			
			// aapt resource value: 0x7f0900d5
			public const int StatusMessageLayout = 2131296469;
			
			// aapt resource value: 0x7f0900d7
			public const int StatusMessageTextView = 2131296471;
			
			// aapt resource value: 0x7f0900d6
			public const int StatusMessageTitleTextView = 2131296470;
			
			// aapt resource value: 0x7f090184
			public const int StatusPaddingLayout = 2131296644;
			
			// aapt resource value: 0x7f09017a
			public const int StatusRectGraphLayout = 2131296634;
			
			// aapt resource value: 0x7f090109
			public const int StatusRecyclerView = 2131296521;
			
			// aapt resource value: 0x7f090154
			public const int TitleAlarmButton = 2131296596;
			
			// aapt resource value: 0x7f090152
			public const int TitleMenuButton = 2131296594;
			
			// aapt resource value: 0x7f090157
			public const int TitleSubTitleTextView = 2131296599;
			
			// aapt resource value: 0x7f090156
			public const int TitleTextView = 2131296598;
			
			// aapt resource value: 0x7f090141
			public const int ToolbarLogoToggle = 2131296577;
			
			// aapt resource value: 0x7f09015b
			public const int TypeTextView = 2131296603;
			
			// aapt resource value: 0x7f09016d
			public const int ValueTextView = 2131296621;
			
			// aapt resource value: 0x7f0900c6
			public const int WifiNetworkTextView = 2131296454;
			
			// aapt resource value: 0x7f0900c7
			public const int WifiSettingsButton = 2131296455;
			
			// aapt resource value: 0x7f0900c8
			public const int WifiSettingsHelpTextView = 2131296456;
			
			// aapt resource value: 0x7f090134
			public const int WizardInfoButton = 2131296564;
			
			// aapt resource value: 0x7f090133
			public const int WizardTitleHolder = 2131296563;
			
			// aapt resource value: 0x7f09018b
			public const int action0 = 2131296651;
			
			// aapt resource value: 0x7f09008d
			public const int action_bar = 2131296397;
			
			// aapt resource value: 0x7f090001
			public const int action_bar_activity_content = 2131296257;
			
			// aapt resource value: 0x7f09008c
			public const int action_bar_container = 2131296396;
			
			// aapt resource value: 0x7f090088
			public const int action_bar_root = 2131296392;
			
			// aapt resource value: 0x7f090002
			public const int action_bar_spinner = 2131296258;
			
			// aapt resource value: 0x7f09006a
			public const int action_bar_subtitle = 2131296362;
			
			// aapt resource value: 0x7f090069
			public const int action_bar_title = 2131296361;
			
			// aapt resource value: 0x7f090188
			public const int action_container = 2131296648;
			
			// aapt resource value: 0x7f09008e
			public const int action_context_bar = 2131296398;
			
			// aapt resource value: 0x7f09018f
			public const int action_divider = 2131296655;
			
			// aapt resource value: 0x7f090189
			public const int action_image = 2131296649;
			
			// aapt resource value: 0x7f090003
			public const int action_menu_divider = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int action_menu_presenter = 2131296260;
			
			// aapt resource value: 0x7f09008a
			public const int action_mode_bar = 2131296394;
			
			// aapt resource value: 0x7f090089
			public const int action_mode_bar_stub = 2131296393;
			
			// aapt resource value: 0x7f09006b
			public const int action_mode_close_button = 2131296363;
			
			// aapt resource value: 0x7f09018a
			public const int action_text = 2131296650;
			
			// aapt resource value: 0x7f090198
			public const int actions = 2131296664;
			
			// aapt resource value: 0x7f09006c
			public const int activity_chooser_view_content = 2131296364;
			
			// aapt resource value: 0x7f09002e
			public const int @add = 2131296302;
			
			// aapt resource value: 0x7f090153
			public const int alarmHolderLayout = 2131296595;
			
			// aapt resource value: 0x7f09007f
			public const int alertTitle = 2131296383;
			
			// aapt resource value: 0x7f090064
			public const int all = 2131296356;
			
			// aapt resource value: 0x7f09003f
			public const int always = 2131296319;
			
			// aapt resource value: 0x7f090065
			public const int @async = 2131296357;
			
			// aapt resource value: 0x7f09004d
			public const int auto = 2131296333;
			
			// aapt resource value: 0x7f090166
			public const int avatar = 2131296614;
			
			// aapt resource value: 0x7f090036
			public const int beginning = 2131296310;
			
			// aapt resource value: 0x7f090066
			public const int blocking = 2131296358;
			
			// aapt resource value: 0x7f090044
			public const int bottom = 2131296324;
			
			// aapt resource value: 0x7f0900de
			public const int bottom_navigation = 2131296478;
			
			// aapt resource value: 0x7f090114
			public const int browser_actions_header_text = 2131296532;
			
			// aapt resource value: 0x7f090116
			public const int browser_actions_menu_item_icon = 2131296534;
			
			// aapt resource value: 0x7f090117
			public const int browser_actions_menu_item_text = 2131296535;
			
			// aapt resource value: 0x7f090115
			public const int browser_actions_menu_items = 2131296533;
			
			// aapt resource value: 0x7f090113
			public const int browser_actions_menu_view = 2131296531;
			
			// aapt resource value: 0x7f090072
			public const int buttonPanel = 2131296370;
			
			// aapt resource value: 0x7f09018c
			public const int cancel_action = 2131296652;
			
			// aapt resource value: 0x7f09004c
			public const int center = 2131296332;
			
			// aapt resource value: 0x7f090051
			public const int center_horizontal = 2131296337;
			
			// aapt resource value: 0x7f090052
			public const int center_vertical = 2131296338;
			
			// aapt resource value: 0x7f090160
			public const int changeParameterValueContentName = 2131296608;
			
			// aapt resource value: 0x7f090086
			public const int checkbox = 2131296390;
			
			// aapt resource value: 0x7f0900e3
			public const int checkboxTextWrapper = 2131296483;
			
			// aapt resource value: 0x7f090194
			public const int chronometer = 2131296660;
			
			// aapt resource value: 0x7f090061
			public const int clip_horizontal = 2131296353;
			
			// aapt resource value: 0x7f090062
			public const int clip_vertical = 2131296354;
			
			// aapt resource value: 0x7f090040
			public const int collapseActionView = 2131296320;
			
			// aapt resource value: 0x7f09011a
			public const int container = 2131296538;
			
			// aapt resource value: 0x7f090082
			public const int content = 2131296386;
			
			// aapt resource value: 0x7f090075
			public const int contentPanel = 2131296373;
			
			// aapt resource value: 0x7f09011b
			public const int coordinator = 2131296539;
			
			// aapt resource value: 0x7f09007c
			public const int custom = 2131296380;
			
			// aapt resource value: 0x7f09007b
			public const int customPanel = 2131296379;
			
			// aapt resource value: 0x7f09008b
			public const int decor_content_parent = 2131296395;
			
			// aapt resource value: 0x7f09006f
			public const int default_activity_button = 2131296367;
			
			// aapt resource value: 0x7f09011d
			public const int design_bottom_sheet = 2131296541;
			
			// aapt resource value: 0x7f090122
			public const int design_menu_item_action_area = 2131296546;
			
			// aapt resource value: 0x7f090121
			public const int design_menu_item_action_area_stub = 2131296545;
			
			// aapt resource value: 0x7f090120
			public const int design_menu_item_text = 2131296544;
			
			// aapt resource value: 0x7f09011f
			public const int design_navigation_view = 2131296543;
			
			// aapt resource value: 0x7f090027
			public const int disableHome = 2131296295;
			
			// aapt resource value: 0x7f09008f
			public const int edit_query = 2131296399;
			
			// aapt resource value: 0x7f0900e9
			public const int emptyTextView = 2131296489;
			
			// aapt resource value: 0x7f090037
			public const int end = 2131296311;
			
			// aapt resource value: 0x7f09019a
			public const int end_padder = 2131296666;
			
			// aapt resource value: 0x7f090046
			public const int enterAlways = 2131296326;
			
			// aapt resource value: 0x7f090047
			public const int enterAlwaysCollapsed = 2131296327;
			
			// aapt resource value: 0x7f090048
			public const int exitUntilCollapsed = 2131296328;
			
			// aapt resource value: 0x7f09006d
			public const int expand_activities_button = 2131296365;
			
			// aapt resource value: 0x7f090085
			public const int expanded_menu = 2131296389;
			
			// aapt resource value: 0x7f09005e
			public const int fill = 2131296350;
			
			// aapt resource value: 0x7f090063
			public const int fill_horizontal = 2131296355;
			
			// aapt resource value: 0x7f090053
			public const int fill_vertical = 2131296339;
			
			// aapt resource value: 0x7f09005f
			public const int filled = 2131296351;
			
			// aapt resource value: 0x7f09012b
			public const int firstRoot = 2131296555;
			
			// aapt resource value: 0x7f09005c
			public const int @fixed = 2131296348;
			
			// aapt resource value: 0x7f090067
			public const int forever = 2131296359;
			
			// aapt resource value: 0x7f09000a
			public const int ghost_view = 2131296266;
			
			// aapt resource value: 0x7f090081
			public const int group_divider = 2131296385;
			
			// aapt resource value: 0x7f0900ce
			public const int handonContainer = 2131296462;
			
			// aapt resource value: 0x7f090005
			public const int home = 2131296261;
			
			// aapt resource value: 0x7f090028
			public const int homeAsUp = 2131296296;
			
			// aapt resource value: 0x7f090071
			public const int icon = 2131296369;
			
			// aapt resource value: 0x7f090199
			public const int icon_group = 2131296665;
			
			// aapt resource value: 0x7f090041
			public const int ifRoom = 2131296321;
			
			// aapt resource value: 0x7f09006e
			public const int image = 2131296366;
			
			// aapt resource value: 0x7f090195
			public const int info = 2131296661;
			
			// aapt resource value: 0x7f090068
			public const int italic = 2131296360;
			
			// aapt resource value: 0x7f090000
			public const int item_touch_helper_previous_elevation = 2131296256;
			
			// aapt resource value: 0x7f09004e
			public const int labeled = 2131296334;
			
			// aapt resource value: 0x7f090119
			public const int largeLabel = 2131296537;
			
			// aapt resource value: 0x7f0900dc
			public const int lcpCopySetupFilesTitles = 2131296476;
			
			// aapt resource value: 0x7f0900db
			public const int lcpCopyTitleHolder = 2131296475;
			
			// aapt resource value: 0x7f090054
			public const int left = 2131296340;
			
			// aapt resource value: 0x7f09001c
			public const int line1 = 2131296284;
			
			// aapt resource value: 0x7f09001d
			public const int line3 = 2131296285;
			
			// aapt resource value: 0x7f090024
			public const int listMode = 2131296292;
			
			// aapt resource value: 0x7f090070
			public const int list_item = 2131296368;
			
			// aapt resource value: 0x7f0900ea
			public const int loadingPaddingView = 2131296490;
			
			// aapt resource value: 0x7f0900a2
			public const int ly_root = 2131296418;
			
			// aapt resource value: 0x7f09019c
			public const int masked = 2131296668;
			
			// aapt resource value: 0x7f09018e
			public const int media_actions = 2131296654;
			
			// aapt resource value: 0x7f09009c
			public const int message = 2131296412;
			
			// aapt resource value: 0x7f090038
			public const int middle = 2131296312;
			
			// aapt resource value: 0x7f090059
			public const int mini = 2131296345;
			
			// aapt resource value: 0x7f090014
			public const int mtrl_child_content_container = 2131296276;
			
			// aapt resource value: 0x7f090015
			public const int mtrl_internal_children_alpha_tag = 2131296277;
			
			// aapt resource value: 0x7f09002f
			public const int multiply = 2131296303;
			
			// aapt resource value: 0x7f09011e
			public const int navigation_header_container = 2131296542;
			
			// aapt resource value: 0x7f090042
			public const int never = 2131296322;
			
			// aapt resource value: 0x7f090029
			public const int none = 2131296297;
			
			// aapt resource value: 0x7f090025
			public const int normal = 2131296293;
			
			// aapt resource value: 0x7f090197
			public const int notification_background = 2131296663;
			
			// aapt resource value: 0x7f090191
			public const int notification_main_column = 2131296657;
			
			// aapt resource value: 0x7f090190
			public const int notification_main_column_container = 2131296656;
			
			// aapt resource value: 0x7f090060
			public const int outline = 2131296352;
			
			// aapt resource value: 0x7f090057
			public const int parallax = 2131296343;
			
			// aapt resource value: 0x7f090161
			public const int parameterStatusVisualName = 2131296609;
			
			// aapt resource value: 0x7f090126
			public const int parameterVisualPreview = 2131296550;
			
			// aapt resource value: 0x7f090074
			public const int parentPanel = 2131296372;
			
			// aapt resource value: 0x7f09000b
			public const int parent_matrix = 2131296267;
			
			// aapt resource value: 0x7f090058
			public const int pin = 2131296344;
			
			// aapt resource value: 0x7f090006
			public const int progress_circular = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int progress_horizontal = 2131296263;
			
			// aapt resource value: 0x7f090087
			public const int radio = 2131296391;
			
			// aapt resource value: 0x7f0900ca
			public const int refreshLayout = 2131296458;
			
			// aapt resource value: 0x7f090055
			public const int right = 2131296341;
			
			// aapt resource value: 0x7f090196
			public const int right_icon = 2131296662;
			
			// aapt resource value: 0x7f090192
			public const int right_side = 2131296658;
			
			// aapt resource value: 0x7f09000c
			public const int save_image_matrix = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int save_non_transition_alpha = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int save_scale_type = 2131296270;
			
			// aapt resource value: 0x7f090030
			public const int screen = 2131296304;
			
			// aapt resource value: 0x7f090049
			public const int scroll = 2131296329;
			
			// aapt resource value: 0x7f09007a
			public const int scrollIndicatorDown = 2131296378;
			
			// aapt resource value: 0x7f090076
			public const int scrollIndicatorUp = 2131296374;
			
			// aapt resource value: 0x7f090077
			public const int scrollView = 2131296375;
			
			// aapt resource value: 0x7f09005d
			public const int scrollable = 2131296349;
			
			// aapt resource value: 0x7f090091
			public const int search_badge = 2131296401;
			
			// aapt resource value: 0x7f090090
			public const int search_bar = 2131296400;
			
			// aapt resource value: 0x7f090092
			public const int search_button = 2131296402;
			
			// aapt resource value: 0x7f090097
			public const int search_close_btn = 2131296407;
			
			// aapt resource value: 0x7f090093
			public const int search_edit_frame = 2131296403;
			
			// aapt resource value: 0x7f090099
			public const int search_go_btn = 2131296409;
			
			// aapt resource value: 0x7f090094
			public const int search_mag_icon = 2131296404;
			
			// aapt resource value: 0x7f090095
			public const int search_plate = 2131296405;
			
			// aapt resource value: 0x7f090096
			public const int search_src_text = 2131296406;
			
			// aapt resource value: 0x7f09009a
			public const int search_voice_btn = 2131296410;
			
			// aapt resource value: 0x7f0900e4
			public const int selectAllCheckbox = 2131296484;
			
			// aapt resource value: 0x7f0900e5
			public const int selectAllText = 2131296485;
			
			// aapt resource value: 0x7f0900e2
			public const int selectAllWrapper = 2131296482;
			
			// aapt resource value: 0x7f09009b
			public const int select_dialog_listview = 2131296411;
			
			// aapt resource value: 0x7f09004f
			public const int selected = 2131296335;
			
			// aapt resource value: 0x7f0900e6
			public const int selectedCount = 2131296486;
			
			// aapt resource value: 0x7f0900e7
			public const int selectedCountText = 2131296487;
			
			// aapt resource value: 0x7f090107
			public const int settings_container = 2131296519;
			
			// aapt resource value: 0x7f090083
			public const int shortcut = 2131296387;
			
			// aapt resource value: 0x7f09002a
			public const int showCustom = 2131296298;
			
			// aapt resource value: 0x7f09002b
			public const int showHome = 2131296299;
			
			// aapt resource value: 0x7f09002c
			public const int showTitle = 2131296300;
			
			// aapt resource value: 0x7f090127
			public const int sliding_tabs = 2131296551;
			
			// aapt resource value: 0x7f090118
			public const int smallLabel = 2131296536;
			
			// aapt resource value: 0x7f090016
			public const int snackbar_action = 2131296278;
			
			// aapt resource value: 0x7f090017
			public const int snackbar_text = 2131296279;
			
			// aapt resource value: 0x7f09004a
			public const int snap = 2131296330;
			
			// aapt resource value: 0x7f09004b
			public const int snapMargins = 2131296331;
			
			// aapt resource value: 0x7f090073
			public const int spacer = 2131296371;
			
			// aapt resource value: 0x7f090008
			public const int split_action_bar = 2131296264;
			
			// aapt resource value: 0x7f090031
			public const int src_atop = 2131296305;
			
			// aapt resource value: 0x7f090032
			public const int src_in = 2131296306;
			
			// aapt resource value: 0x7f090033
			public const int src_over = 2131296307;
			
			// aapt resource value: 0x7f090056
			public const int start = 2131296342;
			
			// aapt resource value: 0x7f09018d
			public const int status_bar_latest_event_content = 2131296653;
			
			// aapt resource value: 0x7f09005b
			public const int stretch = 2131296347;
			
			// aapt resource value: 0x7f090084
			public const int submenuarrow = 2131296388;
			
			// aapt resource value: 0x7f090098
			public const int submit_area = 2131296408;
			
			// aapt resource value: 0x7f090026
			public const int tabMode = 2131296294;
			
			// aapt resource value: 0x7f09001e
			public const int tag_transition_group = 2131296286;
			
			// aapt resource value: 0x7f09001f
			public const int tag_unhandled_key_event_manager = 2131296287;
			
			// aapt resource value: 0x7f090020
			public const int tag_unhandled_key_listeners = 2131296288;
			
			// aapt resource value: 0x7f090021
			public const int text = 2131296289;
			
			// aapt resource value: 0x7f090022
			public const int text2 = 2131296290;
			
			// aapt resource value: 0x7f090079
			public const int textSpacerNoButtons = 2131296377;
			
			// aapt resource value: 0x7f090078
			public const int textSpacerNoTitle = 2131296376;
			
			// aapt resource value: 0x7f09005a
			public const int textStart = 2131296346;
			
			// aapt resource value: 0x7f090123
			public const int text_input_password_toggle = 2131296547;
			
			// aapt resource value: 0x7f090018
			public const int textinput_counter = 2131296280;
			
			// aapt resource value: 0x7f090019
			public const int textinput_error = 2131296281;
			
			// aapt resource value: 0x7f09001a
			public const int textinput_helper_text = 2131296282;
			
			// aapt resource value: 0x7f090193
			public const int time = 2131296659;
			
			// aapt resource value: 0x7f090023
			public const int title = 2131296291;
			
			// aapt resource value: 0x7f090080
			public const int titleDividerNoCustom = 2131296384;
			
			// aapt resource value: 0x7f090155
			public const int titleHolderLayout = 2131296597;
			
			// aapt resource value: 0x7f09007e
			public const int title_template = 2131296382;
			
			// aapt resource value: 0x7f0900b4
			public const int toolbar = 2131296436;
			
			// aapt resource value: 0x7f09019d
			public const int toolbar_copy_button = 2131296669;
			
			// aapt resource value: 0x7f0901a1
			public const int toolbar_delete_button = 2131296673;
			
			// aapt resource value: 0x7f09019f
			public const int toolbar_export_button = 2131296671;
			
			// aapt resource value: 0x7f0901a0
			public const int toolbar_import_button = 2131296672;
			
			// aapt resource value: 0x7f09019e
			public const int toolbar_restore_button = 2131296670;
			
			// aapt resource value: 0x7f090045
			public const int top = 2131296325;
			
			// aapt resource value: 0x7f09007d
			public const int topPanel = 2131296381;
			
			// aapt resource value: 0x7f09011c
			public const int touch_outside = 2131296540;
			
			// aapt resource value: 0x7f09000f
			public const int transition_current_scene = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int transition_layout_save = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int transition_position = 2131296273;
			
			// aapt resource value: 0x7f090012
			public const int transition_scene_layoutid_cache = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int transition_transform = 2131296275;
			
			// aapt resource value: 0x7f090034
			public const int uniform = 2131296308;
			
			// aapt resource value: 0x7f090050
			public const int unlabeled = 2131296336;
			
			// aapt resource value: 0x7f090009
			public const int up = 2131296265;
			
			// aapt resource value: 0x7f09002d
			public const int useLogo = 2131296301;
			
			// aapt resource value: 0x7f09001b
			public const int view_offset_helper = 2131296283;
			
			// aapt resource value: 0x7f090128
			public const int viewpager = 2131296552;
			
			// aapt resource value: 0x7f09019b
			public const int visible = 2131296667;
			
			// aapt resource value: 0x7f090043
			public const int withText = 2131296323;
			
			// aapt resource value: 0x7f090035
			public const int wrap_content = 2131296309;
			
			// aapt resource value: 0x7f0901a5
			public const int ArrayViewPager = 2131296677;
			
			// aapt resource value: 0x7f0901a6
			public const int ButtonLayout = 2131296678;
			
			// aapt resource value: 0x7f0901a7
			public const int CancelButton = 2131296679;
			
			// aapt resource value: 0x7f0901a8
			public const int ChoiceParamTitle = 2131296680;
			
			// aapt resource value: 0x7f0901a9
			public const int ConfirmButton = 2131296681;
			
			// aapt resource value: 0x7f0901aa
			public const int DemoButton = 2131296682;
			
			// aapt resource value: 0x7f0901ab
			public const int DeviceButton = 2131296683;
			
			// aapt resource value: 0x7f0901ac
			public const int DeviceSelectionAppBarTitle = 2131296684;
			
			// aapt resource value: 0x7f0901ad
			public const int FirstInstruction = 2131296685;
			
			// aapt resource value: 0x7f0901ae
			public const int HelpWebView = 2131296686;
			
			// aapt resource value: 0x7f0901af
			public const int HourPicker = 2131296687;
			
			// aapt resource value: 0x7f0901b0
			public const int ItemListView = 2131296688;
			
			// aapt resource value: 0x7f0901b1
			public const int LaunchWLCPButton = 2131296689;
			
			// aapt resource value: 0x7f0901b2
			public const int LegalButton = 2131296690;
			
			// aapt resource value: 0x7f0901b3
			public const int LinearLayout1 = 2131296691;
			
			// aapt resource value: 0x7f0901b4
			public const int ListView = 2131296692;
			
			// aapt resource value: 0x7f0901b5
			public const int ListViewLayout = 2131296693;
			
			// aapt resource value: 0x7f0901b6
			public const int LoadingBar = 2131296694;
			
			// aapt resource value: 0x7f0901b7
			public const int MillisecondPicker = 2131296695;
			
			// aapt resource value: 0x7f0901b8
			public const int MinutePicker = 2131296696;
			
			// aapt resource value: 0x7f0901b9
			public const int MyPlot = 2131296697;
			
			// aapt resource value: 0x7f0901ba
			public const int PageIndicatorRadioGroup = 2131296698;
			
			// aapt resource value: 0x7f0901bb
			public const int ParamHelpText = 2131296699;
			
			// aapt resource value: 0x7f0901bc
			public const int ParamHelpTextTextView = 2131296700;
			
			// aapt resource value: 0x7f0901bd
			public const int ParamInfoTitle = 2131296701;
			
			// aapt resource value: 0x7f0901be
			public const int ParamInfoTitleTextView = 2131296702;
			
			// aapt resource value: 0x7f0901bf
			public const int ParamInput = 2131296703;
			
			// aapt resource value: 0x7f0901c0
			public const int ParamMax = 2131296704;
			
			// aapt resource value: 0x7f0901c1
			public const int ParamMin = 2131296705;
			
			// aapt resource value: 0x7f0901c2
			public const int ParamNameTitle = 2131296706;
			
			// aapt resource value: 0x7f0901c3
			public const int ParamNameTitleTextView = 2131296707;
			
			// aapt resource value: 0x7f0901c4
			public const int ParamUnit = 2131296708;
			
			// aapt resource value: 0x7f0901c5
			public const int ParamValue1 = 2131296709;
			
			// aapt resource value: 0x7f0901c6
			public const int ParameterCancelButton = 2131296710;
			
			// aapt resource value: 0x7f0901c7
			public const int ParameterConfirmButton = 2131296711;
			
			// aapt resource value: 0x7f0901c8
			public const int ParameterEditDescription = 2131296712;
			
			// aapt resource value: 0x7f0901c9
			public const int ParameterEditHelpText = 2131296713;
			
			// aapt resource value: 0x7f0901ca
			public const int ParameterEditTitle = 2131296714;
			
			// aapt resource value: 0x7f0901cb
			public const int ScrollView = 2131296715;
			
			// aapt resource value: 0x7f0901cc
			public const int SecondPicker = 2131296716;
			
			// aapt resource value: 0x7f0901cd
			public const int ShareAlarmButton = 2131296717;
			
			// aapt resource value: 0x7f0901ce
			public const int ShareLogButton = 2131296718;
			
			// aapt resource value: 0x7f0901cf
			public const int TimeHourLetterTextView = 2131296719;
			
			// aapt resource value: 0x7f0901d0
			public const int TimeMillisecondLetterTextView = 2131296720;
			
			// aapt resource value: 0x7f0901d1
			public const int TimeMinuteLetterTextView = 2131296721;
			
			// aapt resource value: 0x7f0901d2
			public const int TimeSecondLetterTextView = 2131296722;
			
			// aapt resource value: 0x7f0901d3
			public const int ValueEditText = 2131296723;
			
			// aapt resource value: 0x7f0901d4
			public const int WifiNetworkImageView = 2131296724;
			
			// aapt resource value: 0x7f0901d5
			public const int WifiNetworkSubtitleTextView = 2131296725;
			
			// aapt resource value: 0x7f0901d6
			public const int WifiNetworkTitleTextView = 2131296726;
			
			// aapt resource value: 0x7f0901d7
			public const int WifiTextView = 2131296727;
			
			// aapt resource value: 0x7f0901d8
			public const int activity_parameter_edit_progress_loading = 2131296728;
			
			// aapt resource value: 0x7f0901d9
			public const int activity_root_progress = 2131296729;
			
			// aapt resource value: 0x7f0901da
			public const int alarmButton = 2131296730;
			
			// aapt resource value: 0x7f0901db
			public const int alertButtons = 2131296731;
			
			// aapt resource value: 0x7f0901dc
			public const int botMessageActions = 2131296732;
			
			// aapt resource value: 0x7f0901dd
			public const int botMessageRelativeLayout = 2131296733;
			
			// aapt resource value: 0x7f0901de
			public const int botReplyMessageBody = 2131296734;
			
			// aapt resource value: 0x7f0901df
			public const int botReplyRelativeLayout = 2131296735;
			
			// aapt resource value: 0x7f0901e0
			public const int btCancel = 2131296736;
			
			// aapt resource value: 0x7f0901e1
			public const int btConfirm = 2131296737;
			
			// aapt resource value: 0x7f0901e2
			public const int btn_graph = 2131296738;
			
			// aapt resource value: 0x7f0901e3
			public const int button_cancel = 2131296739;
			
			// aapt resource value: 0x7f0901e4
			public const int button_set = 2131296740;
			
			// aapt resource value: 0x7f0901e5
			public const int button_wrapper = 2131296741;
			
			// aapt resource value: 0x7f0901e6
			public const int buttonsLinearLayout = 2131296742;
			
			// aapt resource value: 0x7f0901e7
			public const int cancelButton = 2131296743;
			
			// aapt resource value: 0x7f0901e8
			public const int change_status_parameter_dialog_cancel = 2131296744;
			
			// aapt resource value: 0x7f0901e9
			public const int change_status_parameter_dialog_confirm = 2131296745;
			
			// aapt resource value: 0x7f0901ea
			public const int change_status_parameter_dialog_content_pager = 2131296746;
			
			// aapt resource value: 0x7f0901eb
			public const int change_status_parameter_dialog_tabs = 2131296747;
			
			// aapt resource value: 0x7f0901ec
			public const int change_status_parameter_dialog_visual_preview = 2131296748;
			
			// aapt resource value: 0x7f0901ed
			public const int chat_input_field = 2131296749;
			
			// aapt resource value: 0x7f0901ee
			public const int chat_list_view = 2131296750;
			
			// aapt resource value: 0x7f0901ef
			public const int chat_progress_bar = 2131296751;
			
			// aapt resource value: 0x7f0901f0
			public const int chat_send_message = 2131296752;
			
			// aapt resource value: 0x7f0901f1
			public const int confirmButton = 2131296753;
			
			// aapt resource value: 0x7f0901f2
			public const int contentView = 2131296754;
			
			// aapt resource value: 0x7f0901f3
			public const int copy_button = 2131296755;
			
			// aapt resource value: 0x7f0901f4
			public const int currentDirection = 2131296756;
			
			// aapt resource value: 0x7f0901f5
			public const int dateEditText = 2131296757;
			
			// aapt resource value: 0x7f0901f6
			public const int datePickerLayout = 2131296758;
			
			// aapt resource value: 0x7f0901f7
			public const int dateTextEdit = 2131296759;
			
			// aapt resource value: 0x7f0901f8
			public const int dorreviaLogo = 2131296760;
			
			// aapt resource value: 0x7f0901f9
			public const int drawer_layout = 2131296761;
			
			// aapt resource value: 0x7f0901fa
			public const int edit_value = 2131296762;
			
			// aapt resource value: 0x7f0901fb
			public const int editing_root_progress = 2131296763;
			
			// aapt resource value: 0x7f0901fc
			public const int et_param_value = 2131296764;
			
			// aapt resource value: 0x7f0901fd
			public const int floatingBubble = 2131296765;
			
			// aapt resource value: 0x7f0901fe
			public const int floatingBubbleText = 2131296766;
			
			// aapt resource value: 0x7f0901ff
			public const int floatingBubbleView = 2131296767;
			
			// aapt resource value: 0x7f090200
			public const int floatingButton = 2131296768;
			
			// aapt resource value: 0x7f090201
			public const int floatingButtonBackground = 2131296769;
			
			// aapt resource value: 0x7f090202
			public const int floatingButtonBottom = 2131296770;
			
			// aapt resource value: 0x7f090203
			public const int floatingButtonCenter = 2131296771;
			
			// aapt resource value: 0x7f090204
			public const int floatingButtonTop = 2131296772;
			
			// aapt resource value: 0x7f090205
			public const int floating_action_button_layout = 2131296773;
			
			// aapt resource value: 0x7f090206
			public const int graph = 2131296774;
			
			// aapt resource value: 0x7f090207
			public const int graphButton = 2131296775;
			
			// aapt resource value: 0x7f090208
			public const int graph_circle_progressbar = 2131296776;
			
			// aapt resource value: 0x7f090209
			public const int graph_value_textView = 2131296777;
			
			// aapt resource value: 0x7f09020a
			public const int headline_param_name = 2131296778;
			
			// aapt resource value: 0x7f09020b
			public const int helpTextView = 2131296779;
			
			// aapt resource value: 0x7f09020c
			public const int help_title = 2131296780;
			
			// aapt resource value: 0x7f09020d
			public const int ib_info = 2131296781;
			
			// aapt resource value: 0x7f09020e
			public const int include_loading = 2131296782;
			
			// aapt resource value: 0x7f09020f
			public const int infoTitleTextview = 2131296783;
			
			// aapt resource value: 0x7f090210
			public const int info_button = 2131296784;
			
			// aapt resource value: 0x7f090211
			public const int item_description = 2131296785;
			
			// aapt resource value: 0x7f090212
			public const int item_identifier = 2131296786;
			
			// aapt resource value: 0x7f090213
			public const int item_image = 2131296787;
			
			// aapt resource value: 0x7f090214
			public const int item_index = 2131296788;
			
			// aapt resource value: 0x7f090215
			public const int item_layout = 2131296789;
			
			// aapt resource value: 0x7f090216
			public const int item_name = 2131296790;
			
			// aapt resource value: 0x7f090217
			public const int item_type = 2131296791;
			
			// aapt resource value: 0x7f090218
			public const int item_value = 2131296792;
			
			// aapt resource value: 0x7f090219
			public const int ks_stastus_arc_drawable3 = 2131296793;
			
			// aapt resource value: 0x7f09021a
			public const int ks_status_arc_drawable1 = 2131296794;
			
			// aapt resource value: 0x7f09021b
			public const int ks_status_arc_drawable2 = 2131296795;
			
			// aapt resource value: 0x7f09021c
			public const int ks_status_content_layout = 2131296796;
			
			// aapt resource value: 0x7f09021d
			public const int ks_status_rect_drawable = 2131296797;
			
			// aapt resource value: 0x7f09021e
			public const int ks_status_rela_layout1 = 2131296798;
			
			// aapt resource value: 0x7f09021f
			public const int lcp_backup_file_name = 2131296799;
			
			// aapt resource value: 0x7f090220
			public const int lcp_backup_file_name_header_text_view = 2131296800;
			
			// aapt resource value: 0x7f090221
			public const int lcp_backup_option_name_check_box = 2131296801;
			
			// aapt resource value: 0x7f090222
			public const int lcp_backup_option_selected_check_box = 2131296802;
			
			// aapt resource value: 0x7f090223
			public const int lcp_backup_spinner_header_text_view = 2131296803;
			
			// aapt resource value: 0x7f090224
			public const int lcp_copy_subtitle_text = 2131296804;
			
			// aapt resource value: 0x7f090225
			public const int lcp_filler = 2131296805;
			
			// aapt resource value: 0x7f090226
			public const int lcp_options_cancel_button = 2131296806;
			
			// aapt resource value: 0x7f090227
			public const int lcp_options_confirm_button = 2131296807;
			
			// aapt resource value: 0x7f090228
			public const int lcp_options_header_text_view = 2131296808;
			
			// aapt resource value: 0x7f090229
			public const int lcp_options_list_view = 2131296809;
			
			// aapt resource value: 0x7f09022a
			public const int list_item_divider = 2131296810;
			
			// aapt resource value: 0x7f09022b
			public const int list_item_status_container = 2131296811;
			
			// aapt resource value: 0x7f09022c
			public const int loadProgressBar = 2131296812;
			
			// aapt resource value: 0x7f09022d
			public const int loadingBar = 2131296813;
			
			// aapt resource value: 0x7f09022e
			public const int loading_bar = 2131296814;
			
			// aapt resource value: 0x7f09022f
			public const int loading_layout = 2131296815;
			
			// aapt resource value: 0x7f090230
			public const int loading_padding = 2131296816;
			
			// aapt resource value: 0x7f090231
			public const int maxValueTextView = 2131296817;
			
			// aapt resource value: 0x7f090232
			public const int menu_item_layout = 2131296818;
			
			// aapt resource value: 0x7f090233
			public const int menu_search_placeholder_layout = 2131296819;
			
			// aapt resource value: 0x7f090234
			public const int minValueTextView = 2131296820;
			
			// aapt resource value: 0x7f090235
			public const int navigation_subtitle = 2131296821;
			
			// aapt resource value: 0x7f090236
			public const int navigation_title = 2131296822;
			
			// aapt resource value: 0x7f090237
			public const int numberpicker_hours = 2131296823;
			
			// aapt resource value: 0x7f090238
			public const int numberpicker_milliseconds = 2131296824;
			
			// aapt resource value: 0x7f090239
			public const int numberpicker_minutes = 2131296825;
			
			// aapt resource value: 0x7f09023a
			public const int numberpicker_seconds = 2131296826;
			
			// aapt resource value: 0x7f09023b
			public const int page_indicator = 2131296827;
			
			// aapt resource value: 0x7f09023c
			public const int page_indicator_2 = 2131296828;
			
			// aapt resource value: 0x7f09023d
			public const int page_indicator_wrapper_2 = 2131296829;
			
			// aapt resource value: 0x7f09023e
			public const int paramHelpText = 2131296830;
			
			// aapt resource value: 0x7f09023f
			public const int paramHelpTextTextView = 2131296831;
			
			// aapt resource value: 0x7f090240
			public const int paramInfoTitle = 2131296832;
			
			// aapt resource value: 0x7f090241
			public const int paramInfoTitleText = 2131296833;
			
			// aapt resource value: 0x7f090242
			public const int paramInfoTitleTextView = 2131296834;
			
			// aapt resource value: 0x7f090243
			public const int paramListView = 2131296835;
			
			// aapt resource value: 0x7f090244
			public const int paramNameText = 2131296836;
			
			// aapt resource value: 0x7f090245
			public const int paramNameTitleTextView = 2131296837;
			
			// aapt resource value: 0x7f090246
			public const int paramNameTitleTextView2 = 2131296838;
			
			// aapt resource value: 0x7f090247
			public const int paramUnitTextView = 2131296839;
			
			// aapt resource value: 0x7f090248
			public const int paramValueSpinner = 2131296840;
			
			// aapt resource value: 0x7f090249
			public const int param_change_item_imageView = 2131296841;
			
			// aapt resource value: 0x7f09024a
			public const int param_edit_array_view_pager = 2131296842;
			
			// aapt resource value: 0x7f09024b
			public const int param_edit_array_view_pager_2 = 2131296843;
			
			// aapt resource value: 0x7f09024c
			public const int param_help_text = 2131296844;
			
			// aapt resource value: 0x7f09024d
			public const int param_info_image = 2131296845;
			
			// aapt resource value: 0x7f09024e
			public const int param_info_title = 2131296846;
			
			// aapt resource value: 0x7f09024f
			public const int param_name = 2131296847;
			
			// aapt resource value: 0x7f090250
			public const int param_name_textView = 2131296848;
			
			// aapt resource value: 0x7f090251
			public const int param_selection_spinner = 2131296849;
			
			// aapt resource value: 0x7f090252
			public const int param_settable_range = 2131296850;
			
			// aapt resource value: 0x7f090253
			public const int param_value_textView = 2131296851;
			
			// aapt resource value: 0x7f090254
			public const int parameterList = 2131296852;
			
			// aapt resource value: 0x7f090255
			public const int parameter_change_visual_list = 2131296853;
			
			// aapt resource value: 0x7f090256
			public const int parameter_edit_name = 2131296854;
			
			// aapt resource value: 0x7f090257
			public const int parameter_edit_numeric_graph_button = 2131296855;
			
			// aapt resource value: 0x7f090258
			public const int parameter_edit_numeric_info_content_text = 2131296856;
			
			// aapt resource value: 0x7f090259
			public const int parameter_edit_numeric_info_title_text = 2131296857;
			
			// aapt resource value: 0x7f09025a
			public const int parameter_edit_numeric_max_range_text = 2131296858;
			
			// aapt resource value: 0x7f09025b
			public const int parameter_edit_numeric_min_range_text = 2131296859;
			
			// aapt resource value: 0x7f09025c
			public const int parameter_edit_numeric_slider = 2131296860;
			
			// aapt resource value: 0x7f09025d
			public const int parameter_edit_numeric_title_text = 2131296861;
			
			// aapt resource value: 0x7f09025e
			public const int parameter_edit_numeric_unit_text = 2131296862;
			
			// aapt resource value: 0x7f09025f
			public const int parameter_edit_numeric_value_edit_text = 2131296863;
			
			// aapt resource value: 0x7f090260
			public const int parameter_help_text = 2131296864;
			
			// aapt resource value: 0x7f090261
			public const int parameter_info_title = 2131296865;
			
			// aapt resource value: 0x7f090262
			public const int parameter_name = 2131296866;
			
			// aapt resource value: 0x7f090263
			public const int parameter_name_title = 2131296867;
			
			// aapt resource value: 0x7f090264
			public const int parameter_value_edit_text = 2131296868;
			
			// aapt resource value: 0x7f090265
			public const int progressBar = 2131296869;
			
			// aapt resource value: 0x7f090266
			public const int progress_bar = 2131296870;
			
			// aapt resource value: 0x7f090267
			public const int report_settings_lv = 2131296871;
			
			// aapt resource value: 0x7f090268
			public const int restore_button = 2131296872;
			
			// aapt resource value: 0x7f090269
			public const int restore_copy = 2131296873;
			
			// aapt resource value: 0x7f09026a
			public const int restore_delete = 2131296874;
			
			// aapt resource value: 0x7f09026b
			public const int restore_export = 2131296875;
			
			// aapt resource value: 0x7f09026c
			public const int restore_import = 2131296876;
			
			// aapt resource value: 0x7f09026d
			public const int restore_list_view = 2131296877;
			
			// aapt resource value: 0x7f09026e
			public const int restore_menu = 2131296878;
			
			// aapt resource value: 0x7f09026f
			public const int sd_file_name = 2131296879;
			
			// aapt resource value: 0x7f090270
			public const int searchContainer = 2131296880;
			
			// aapt resource value: 0x7f090271
			public const int searchEditText = 2131296881;
			
			// aapt resource value: 0x7f090272
			public const int searchLayout = 2131296882;
			
			// aapt resource value: 0x7f090273
			public const int searchResultName = 2131296883;
			
			// aapt resource value: 0x7f090274
			public const int searchResultNumber = 2131296884;
			
			// aapt resource value: 0x7f090275
			public const int searchResultValue = 2131296885;
			
			// aapt resource value: 0x7f090276
			public const int select_all_wrapper = 2131296886;
			
			// aapt resource value: 0x7f090277
			public const int selectall_checkbox = 2131296887;
			
			// aapt resource value: 0x7f090278
			public const int selectall_text = 2131296888;
			
			// aapt resource value: 0x7f090279
			public const int selected_checkbox = 2131296889;
			
			// aapt resource value: 0x7f09027a
			public const int selected_count = 2131296890;
			
			// aapt resource value: 0x7f09027b
			public const int selected_radio_btn = 2131296891;
			
			// aapt resource value: 0x7f09027c
			public const int selectedcount_text = 2131296892;
			
			// aapt resource value: 0x7f09027d
			public const int separator_hours = 2131296893;
			
			// aapt resource value: 0x7f09027e
			public const int separator_milliseconds = 2131296894;
			
			// aapt resource value: 0x7f09027f
			public const int separator_minutes = 2131296895;
			
			// aapt resource value: 0x7f090280
			public const int separator_seconds = 2131296896;
			
			// aapt resource value: 0x7f090281
			public const int sideMenuButton = 2131296897;
			
			// aapt resource value: 0x7f090282
			public const int sideMenuContainer = 2131296898;
			
			// aapt resource value: 0x7f090283
			public const int sideMenuListView = 2131296899;
			
			// aapt resource value: 0x7f090284
			public const int sideMenuLoadingBar = 2131296900;
			
			// aapt resource value: 0x7f090285
			public const int sideMenuStatusCardView = 2131296901;
			
			// aapt resource value: 0x7f090286
			public const int sideMenusStatusValue1 = 2131296902;
			
			// aapt resource value: 0x7f090287
			public const int sideMenusStatusValue2 = 2131296903;
			
			// aapt resource value: 0x7f090288
			public const int sideMenusStatusValue3 = 2131296904;
			
			// aapt resource value: 0x7f090289
			public const int side_menu_alarm_log_toggle = 2131296905;
			
			// aapt resource value: 0x7f09028a
			public const int side_menu_app_settings_toggle = 2131296906;
			
			// aapt resource value: 0x7f09028b
			public const int side_menu_disconnect_toggle = 2131296907;
			
			// aapt resource value: 0x7f09028c
			public const int side_menu_lcp_copy_toggle = 2131296908;
			
			// aapt resource value: 0x7f09028d
			public const int side_menu_main_menu_toggle = 2131296909;
			
			// aapt resource value: 0x7f09028e
			public const int side_menu_quick_menu_toggle = 2131296910;
			
			// aapt resource value: 0x7f09028f
			public const int side_menu_status_toggle = 2131296911;
			
			// aapt resource value: 0x7f090290
			public const int sidemenu_radio_group = 2131296912;
			
			// aapt resource value: 0x7f090291
			public const int sk_bar_value = 2131296913;
			
			// aapt resource value: 0x7f090292
			public const int status_bar_name = 2131296914;
			
			// aapt resource value: 0x7f090293
			public const int status_graph_circle_progressbar_layout = 2131296915;
			
			// aapt resource value: 0x7f090294
			public const int status_helper_layout = 2131296916;
			
			// aapt resource value: 0x7f090295
			public const int status_rect_graph_layout = 2131296917;
			
			// aapt resource value: 0x7f090296
			public const int tbValue = 2131296918;
			
			// aapt resource value: 0x7f090297
			public const int timeEditText = 2131296919;
			
			// aapt resource value: 0x7f090298
			public const int timePickerLayout = 2131296920;
			
			// aapt resource value: 0x7f090299
			public const int timeTextEdit = 2131296921;
			
			// aapt resource value: 0x7f09029a
			public const int toolbarLangaugeLayout = 2131296922;
			
			// aapt resource value: 0x7f09029b
			public const int tv_param_info_title = 2131296923;
			
			// aapt resource value: 0x7f09029c
			public const int tv_param_name_title = 2131296924;
			
			// aapt resource value: 0x7f09029d
			public const int tv_param_unit = 2131296925;
			
			// aapt resource value: 0x7f09029e
			public const int tv_parameter_help = 2131296926;
			
			// aapt resource value: 0x7f09029f
			public const int tv_parameter_subtitle = 2131296927;
			
			// aapt resource value: 0x7f0902a0
			public const int tv_parameter_title = 2131296928;
			
			// aapt resource value: 0x7f0902a1
			public const int tv_value_max = 2131296929;
			
			// aapt resource value: 0x7f0902a2
			public const int tv_value_min = 2131296930;
			
			// aapt resource value: 0x7f0902a3
			public const int userMessageMessageBody = 2131296931;
			
			// aapt resource value: 0x7f0902a4
			public const int valueChoiceParamName = 2131296932;
			
			// aapt resource value: 0x7f0902a5
			public const int valueChoiceParamValueSpinner = 2131296933;
			
			// aapt resource value: 0x7f0902a6
			public const int valueEditText = 2131296934;
			
			// aapt resource value: 0x7f0902a7
			public const int valueParamChoiceLoadBar = 2131296935;
			
			// aapt resource value: 0x7f0902a8
			public const int valueSeekBar = 2131296936;
			
			// aapt resource value: 0x7f0902a9
			public const int valueSpinner = 2131296937;
			
			// aapt resource value: 0x7f0902aa
			public const int value_unit = 2131296938;
			
			// aapt resource value: 0x7f0902ab
			public const int value_unit_direction = 2131296939;
			
			// aapt resource value: 0x7f0902ac
			public const int viewContainer = 2131296940;
			
			// aapt resource value: 0x7f0902ad
			public const int winkDaisyButton = 2131296941;
			
			// aapt resource value: 0x7f0902ae
			public const int aboutLegalWebView = 2131296942;
			
			// aapt resource value: 0x7f0902af
			public const int aboutVersionTextView = 2131296943;
			
			// aapt resource value: 0x7f0902b0
			public const int actualSpeedTextView = 2131296944;
			
			// aapt resource value: 0x7f0902b1
			public const int actualSpeedTitleTextView = 2131296945;
			
			// aapt resource value: 0x7f0902b2
			public const int speedReferenceSeekBar = 2131296946;
			
			// aapt resource value: 0x7f0902b3
			public const int speedReferenceTextView = 2131296947;
			
			// aapt resource value: 0x7f0902b4
			public const int speedReferenceTitleTextView = 2131296948;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			// aapt resource value: 0x7f0a0000
			public const int abc_config_activityDefaultDur = 2131623936;
			
			// aapt resource value: 0x7f0a0001
			public const int abc_config_activityShortDur = 2131623937;
			
			// aapt resource value: 0x7f0a0005
			public const int app_bar_elevation_anim_duration = 2131623941;
			
			// aapt resource value: 0x7f0a0006
			public const int bottom_sheet_slide_duration = 2131623942;
			
			// aapt resource value: 0x7f0a0002
			public const int cancel_button_image_alpha = 2131623938;
			
			// aapt resource value: 0x7f0a0003
			public const int config_tooltipAnimTime = 2131623939;
			
			// aapt resource value: 0x7f0a0004
			public const int design_snackbar_text_max_lines = 2131623940;
			
			// aapt resource value: 0x7f0a0007
			public const int design_tab_indicator_anim_duration_ms = 2131623943;
			
			// aapt resource value: 0x7f0a0008
			public const int hide_password_duration = 2131623944;
			
			// aapt resource value: 0x7f0a0009
			public const int mtrl_btn_anim_delay_ms = 2131623945;
			
			// aapt resource value: 0x7f0a000a
			public const int mtrl_btn_anim_duration_ms = 2131623946;
			
			// aapt resource value: 0x7f0a000b
			public const int mtrl_chip_anim_duration = 2131623947;
			
			// aapt resource value: 0x7f0a000c
			public const int mtrl_tab_indicator_anim_duration_ms = 2131623948;
			
			// aapt resource value: 0x7f0a000d
			public const int show_password_duration = 2131623949;
			
			// aapt resource value: 0x7f0a000e
			public const int status_bar_notification_info_maxnum = 2131623950;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Interpolator
		{
			
			// aapt resource value: 0x7f040000
			public const int mtrl_fast_out_linear_in = 2131099648;
			
			// aapt resource value: 0x7f040001
			public const int mtrl_fast_out_slow_in = 2131099649;
			
			// aapt resource value: 0x7f040002
			public const int mtrl_linear = 2131099650;
			
			// aapt resource value: 0x7f040003
			public const int mtrl_linear_out_slow_in = 2131099651;
			
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator()
			{
			}
		}
		
		public partial class Layout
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
			public const int abc_cascading_menu_item_layout = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_dialog_title_material = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_expanded_menu_layout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_checkbox = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_icon = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_layout = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_list_menu_item_radio = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_popup_menu_header_item_layout = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_popup_menu_item_layout = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_content_include = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_simple = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_screen_simple_overlay_action_mode = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_screen_toolbar = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_search_dropdown_item_icons_2line = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int abc_search_view = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int abc_select_dialog_material = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int abc_tooltip = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int activity_about = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int activity_activealarms = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int activity_alarmdetails = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int activity_alarmlog = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int activity_base = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int activity_connection = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int activity_connection_old = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int activity_graph = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int activity_hand_on_mode = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int activity_help = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int activity_lcp_copy = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int activity_legal = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int activity_parameteredit_array = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int activity_parameteredit_bytestring = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int activity_parameteredit_datetime = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int activity_parameteredit_namevaluepair = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int activity_parameteredit_number = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int activity_parameteredit_string = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int activity_parameteredit_timedifference = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int activity_parameterlist = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int activity_settings = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int activity_status = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int activity_wizard_base = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int browser_actions_context_menu_page = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int browser_actions_context_menu_row = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int design_bottom_navigation_item = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int design_bottom_sheet_dialog = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int design_layout_snackbar = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int design_layout_snackbar_include = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int design_layout_tab_icon = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int design_layout_tab_text = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int design_menu_item_action_area = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int design_navigation_item = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int design_navigation_item_header = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int design_navigation_item_separator = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int design_navigation_item_subheader = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int design_navigation_menu = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int design_navigation_menu_item = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int design_text_input_password_icon = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int fragment_change_status_parameter_dialog_content = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int fragment_change_status_parameter_dialog_visual = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int fragment_change_status_parameters_dialog = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int fragment_lcp_backup = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int fragment_parameteredit_bytestring = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int fragment_parameteredit_datetime = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int fragment_parameteredit_namevaluepair = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int fragment_parameteredit_number = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int fragment_parameteredit_string = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int fragment_parameteredit_timedifference = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int fragment_wizard_parameteredit_choicelist = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int fragment_wizard_parameteredit_numeric = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int layout_general_status_bar = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int layout_navigation_drawer = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int layout_title_bar = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int lcp_progress = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int list_item_active_alarms = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int list_item_alarm = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int list_item_alarm_details = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int list_item_change_status_parameter_value_content = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int list_item_change_status_parameter_value_visual = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int list_item_connection_connection = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int list_item_help_incoming = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int list_item_help_outgoing = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int list_item_id_name_one_line = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int list_item_id_name_two_line = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int list_item_id_name_two_line_sidegroupmenu = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int list_item_id_name_two_line_sidemenu = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int list_item_id_name_value_two_line = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int list_item_id_name_value_two_line_drive = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int list_item_id_name_value_two_line_unclickable = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int list_item_lcp_copy = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int list_item_lcp_copy_options_item = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int list_item_lcp_restore = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int list_item_name_value_one_line = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int list_item_name_value_two_line = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int list_item_statusgrid = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int mtrl_layout_snackbar = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int mtrl_layout_snackbar_include = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int notification_action = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int notification_action_tombstone = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int notification_media_action = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int notification_media_cancel_action = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int notification_template_big_media = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int notification_template_big_media_custom = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int notification_template_big_media_narrow = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int notification_template_big_media_narrow_custom = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int notification_template_custom_big = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int notification_template_icon_group = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int notification_template_lines_media = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int notification_template_media = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int notification_template_media_custom = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int notification_template_part_chronometer = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int notification_template_part_time = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int select_dialog_item_material = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int select_dialog_multichoice_material = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int select_dialog_singlechoice_material = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int support_simple_spinner_dropdown_item = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int ActiveAlarmListItem = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int ActivityParameterEditValueList = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int ActivitySettings = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int AlarmLogActivity = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int AlarmLogView = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int ChangeStatusParameterDialog = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int ChatbotReplyMessage = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int ChatbotSendMessage = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int DeviceConnection = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int DeviceConnectionActivity = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int DoubleLineListItem = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int FragmentParameterChoicelistLayout = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int HelpLayout = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int ItemList = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int LegalLayout = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int ListViewParametersTile = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int ParameterChangeContent = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int ParameterChangeVisual = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int ParameterEditArrayLayout = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int ParameterEditLayoutBase = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int ParameterEditString = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int ParameterEditTimeDifferenceLayout = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int ParameterListView = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int ParameterValue = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int PlotScreen = 2130903189;
			
			// aapt resource value: 0x7f030096
			public const int SideMenuItemLayout = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int SideMenuLayout = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int SideMenuParameterItemLayout = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int Status = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int StatusLayout = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int UC_ParamEditValueList = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int WifiNetworkRow = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int activity_date_time_parameter_edit = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int alarm_details = 2130903198;
			
			// aapt resource value: 0x7f03009f
			public const int content_parameter_edit_numeric = 2130903199;
			
			// aapt resource value: 0x7f0300a0
			public const int dashboard_item_status = 2130903200;
			
			// aapt resource value: 0x7f0300a1
			public const int fragment_choose_something_with_title = 2130903201;
			
			// aapt resource value: 0x7f0300a2
			public const int fragment_param_edit_numeric = 2130903202;
			
			// aapt resource value: 0x7f0300a3
			public const int fragment_parameter_edit_date = 2130903203;
			
			// aapt resource value: 0x7f0300a4
			public const int fragment_parameter_edit_numeric = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int lcp_backup_item = 2130903205;
			
			// aapt resource value: 0x7f0300a6
			public const int list_item_param_change_grid = 2130903206;
			
			// aapt resource value: 0x7f0300a7
			public const int list_item_status = 2130903207;
			
			// aapt resource value: 0x7f0300a8
			public const int lyt_fragment_wizard_param_numeric = 2130903208;
			
			// aapt resource value: 0x7f0300a9
			public const int onlineparameter_edit_bytestring_main = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int parameter_edit_one_line = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int parameter_edit_string = 2130903211;
			
			// aapt resource value: 0x7f0300ac
			public const int restore_list_item = 2130903212;
			
			// aapt resource value: 0x7f0300ad
			public const int valueCheckboxParameterLayout = 2130903213;
			
			// aapt resource value: 0x7f0300ae
			public const int wizard = 2130903214;
			
			// aapt resource value: 0x7f0300af
			public const int AboutLayout = 2130903215;
			
			// aapt resource value: 0x7f0300b0
			public const int HandOnModeLayout = 2130903216;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f0c0000
			public const int bottom_navigation_main = 2131755008;
			
			// aapt resource value: 0x7f0c0001
			public const int popup_menu_lcp_copy = 2131755009;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f0a0000
			public const int SplashTheme = 2131361792;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f070000
			public const int preferences = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int xamarin_essentials_fileprovider_file_paths = 2131165185;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
		
		public partial class Styleable {
			
			public static int[] ActionBar;
			
			public static int[] ActionBarLayout;
			
			public static int[] ActionMenuItemView;
			
			public static int[] ActionMode;
			
			public static int[] ActivityChooserView;
			
			public static int[] AlertDialog;
			
			public static int[] AnimatedStateListDrawableCompat;
			
			public static int[] AnimatedStateListDrawableItem;
			
			public static int[] AnimatedStateListDrawableTransition;
			
			public static int[] AppBarLayout;
			
			public static int[] AppBarLayoutStates;
			
			public static int[] AppBarLayout_Layout;
			
			public static int[] AppCompatImageView;
			
			public static int[] AppCompatSeekBar;
			
			public static int[] AppCompatTextHelper;
			
			public static int[] AppCompatTextView;
			
			public static int[] AppCompatTheme;
			
			public static int[] BottomAppBar;
			
			public static int[] BottomNavigationView;
			
			public static int[] BottomSheetBehavior_Layout;
			
			public static int[] ButtonBarLayout;
			
			public static int[] CardView;
			
			public static int[] Chip;
			
			public static int[] ChipGroup;
			
			public static int[] CollapsingToolbarLayout;
			
			public static int[] CollapsingToolbarLayout_Layout;
			
			public static int[] ColorStateListItem;
			
			public static int[] CompoundButton;
			
			public static int[] CoordinatorLayout;
			
			public static int[] CoordinatorLayout_Layout;
			
			public static int[] DesignTheme;
			
			public static int[] DrawerArrowToggle;
			
			public static int[] FloatingActionButton;
			
			public static int[] FloatingActionButton_Behavior_Layout;
			
			public static int[] FlowLayout;
			
			public static int[] FontFamily;
			
			public static int[] FontFamilyFont;
			
			public static int[] ForegroundLinearLayout;
			
			public static int[] GradientColor;
			
			public static int[] GradientColorItem;
			
			public static int[] LinearLayoutCompat;
			
			public static int[] LinearLayoutCompat_Layout;
			
			public static int[] ListPopupWindow;
			
			public static int[] MaterialButton;
			
			public static int[] MaterialCardView;
			
			public static int[] MaterialComponentsTheme;
			
			public static int[] MenuGroup;
			
			public static int[] MenuItem;
			
			public static int[] MenuView;
			
			public static int[] NavigationView;
			
			public static int[] PopupWindow;
			
			public static int[] PopupWindowBackgroundState;
			
			public static int[] RecycleListView;
			
			public static int[] RecyclerView;
			
			public static int[] ScrimInsetsFrameLayout;
			
			public static int[] ScrollingViewBehavior_Layout;
			
			public static int[] SearchView;
			
			public static int[] Snackbar;
			
			public static int[] SnackbarLayout;
			
			public static int[] Spinner;
			
			public static int[] StateListDrawable;
			
			public static int[] StateListDrawableItem;
			
			public static int[] SwitchCompat;
			
			public static int[] TabItem;
			
			public static int[] TabLayout;
			
			public static int[] TextAppearance;
			
			public static int[] TextInputLayout;
			
			public static int[] ThemeEnforcement;
			
			public static int[] Toolbar;
			
			public static int[] View;
			
			public static int[] ViewBackgroundHelper;
			
			public static int[] ViewStubCompat;
			
			static Styleable() {
				ActionBar = new int[] {
						0x7f010016,
						0x7f010018,
						0x7f010019,
						0x7f01001a,
						0x7f01001b,
						0x7f01001c,
						0x7f01001d,
						0x7f01001e,
						0x7f01001f,
						0x7f010020,
						0x7f010021,
						0x7f010022,
						0x7f010023,
						0x7f010024,
						0x7f010025,
						0x7f010026,
						0x7f010027,
						0x7f010028,
						0x7f010029,
						0x7f01002a,
						0x7f01002b,
						0x7f01002c,
						0x7f01002d,
						0x7f01002e,
						0x7f01002f,
						0x7f010030,
						0x7f010031,
						0x7f010032,
						0x7f01007d};
				
				ActionBarLayout = new int[] {
						0x010100b3};
				
				ActionMenuItemView = new int[] {
						0x0101013f};
				
				ActionMode = new int[] {
						0x7f010016,
						0x7f01001c,
						0x7f01001d,
						0x7f010021,
						0x7f010023,
						0x7f010033};
				
				ActivityChooserView = new int[] {
						0x7f010034,
						0x7f010035};
				
				AlertDialog = new int[] {
						0x010100f2,
						0x7f010036,
						0x7f010037,
						0x7f010038,
						0x7f010039,
						0x7f01003a,
						0x7f01003b,
						0x7f01003c};
				
				AnimatedStateListDrawableCompat = new int[] {
						0x0101011c,
						0x01010194,
						0x01010195,
						0x01010196,
						0x0101030c,
						0x0101030d};
				
				AnimatedStateListDrawableItem = new int[] {
						0x010100d0,
						0x01010199};
				
				AnimatedStateListDrawableTransition = new int[] {
						0x01010199,
						0x01010449,
						0x0101044a,
						0x0101044b};
				
				AppBarLayout = new int[] {
						0x010100d4,
						0x0101048f,
						0x01010540,
						0x7f010031,
						0x7f010131,
						0x7f010132};
				
				AppBarLayoutStates = new int[] {
						0x7f010133,
						0x7f010134,
						0x7f010135,
						0x7f010136};
				
				AppBarLayout_Layout = new int[] {
						0x7f010137,
						0x7f010138};
				
				AppCompatImageView = new int[] {
						0x01010119,
						0x7f01003d,
						0x7f01003e,
						0x7f01003f};
				
				AppCompatSeekBar = new int[] {
						0x01010142,
						0x7f010040,
						0x7f010041,
						0x7f010042};
				
				AppCompatTextHelper = new int[] {
						0x01010034,
						0x0101016d,
						0x0101016e,
						0x0101016f,
						0x01010170,
						0x01010392,
						0x01010393};
				
				AppCompatTextView = new int[] {
						0x01010034,
						0x7f010043,
						0x7f010044,
						0x7f010045,
						0x7f010046,
						0x7f010047,
						0x7f010048,
						0x7f010049,
						0x7f01004a,
						0x7f01004b,
						0x7f01004c};
				
				AppCompatTheme = new int[] {
						0x01010057,
						0x010100ae,
						0x7f01004d,
						0x7f01004e,
						0x7f01004f,
						0x7f010050,
						0x7f010051,
						0x7f010052,
						0x7f010053,
						0x7f010054,
						0x7f010055,
						0x7f010056,
						0x7f010057,
						0x7f010058,
						0x7f010059,
						0x7f01005a,
						0x7f01005b,
						0x7f01005c,
						0x7f01005d,
						0x7f01005e,
						0x7f01005f,
						0x7f010060,
						0x7f010061,
						0x7f010062,
						0x7f010063,
						0x7f010064,
						0x7f010065,
						0x7f010066,
						0x7f010067,
						0x7f010068,
						0x7f010069,
						0x7f01006a,
						0x7f01006b,
						0x7f01006c,
						0x7f01006d,
						0x7f01006e,
						0x7f01006f,
						0x7f010070,
						0x7f010071,
						0x7f010072,
						0x7f010073,
						0x7f010074,
						0x7f010075,
						0x7f010076,
						0x7f010077,
						0x7f010078,
						0x7f010079,
						0x7f01007a,
						0x7f01007b,
						0x7f01007c,
						0x7f01007d,
						0x7f01007e,
						0x7f01007f,
						0x7f010080,
						0x7f010081,
						0x7f010082,
						0x7f010083,
						0x7f010084,
						0x7f010085,
						0x7f010086,
						0x7f010087,
						0x7f010088,
						0x7f010089,
						0x7f01008a,
						0x7f01008b,
						0x7f01008c,
						0x7f01008d,
						0x7f01008e,
						0x7f01008f,
						0x7f010090,
						0x7f010091,
						0x7f010092,
						0x7f010093,
						0x7f010094,
						0x7f010095,
						0x7f010096,
						0x7f010097,
						0x7f010098,
						0x7f010099,
						0x7f01009a,
						0x7f01009b,
						0x7f01009c,
						0x7f01009d,
						0x7f01009e,
						0x7f01009f,
						0x7f0100a0,
						0x7f0100a1,
						0x7f0100a2,
						0x7f0100a3,
						0x7f0100a4,
						0x7f0100a5,
						0x7f0100a6,
						0x7f0100a7,
						0x7f0100a8,
						0x7f0100a9,
						0x7f0100aa,
						0x7f0100ab,
						0x7f0100ac,
						0x7f0100ad,
						0x7f0100ae,
						0x7f0100af,
						0x7f0100b0,
						0x7f0100b1,
						0x7f0100b2,
						0x7f0100b3,
						0x7f0100b4,
						0x7f0100b5,
						0x7f0100b6,
						0x7f0100b7,
						0x7f0100b8,
						0x7f0100b9,
						0x7f0100ba,
						0x7f0100bb,
						0x7f0100bc,
						0x7f0100bd,
						0x7f0100be,
						0x7f0100bf,
						0x7f0100c0,
						0x7f0100c1,
						0x7f0100c2,
						0x7f0100c3};
				
				BottomAppBar = new int[] {
						0x7f01010e,
						0x7f010139,
						0x7f01013a,
						0x7f01013b,
						0x7f01013c,
						0x7f01013d};
				
				BottomNavigationView = new int[] {
						0x7f010031,
						0x7f01013e,
						0x7f01013f,
						0x7f010140,
						0x7f010141,
						0x7f010142,
						0x7f010186,
						0x7f010187,
						0x7f010188,
						0x7f010189};
				
				BottomSheetBehavior_Layout = new int[] {
						0x7f010143,
						0x7f010144,
						0x7f010145,
						0x7f010146};
				
				ButtonBarLayout = new int[] {
						0x7f0100c4};
				
				CardView = new int[] {
						0x0101013f,
						0x01010140,
						0x7f01000a,
						0x7f01000b,
						0x7f01000c,
						0x7f01000d,
						0x7f01000e,
						0x7f01000f,
						0x7f010010,
						0x7f010011,
						0x7f010012,
						0x7f010013,
						0x7f010014};
				
				Chip = new int[] {
						0x01010034,
						0x010100ab,
						0x0101011f,
						0x0101014f,
						0x010101e5,
						0x7f0100e6,
						0x7f010119,
						0x7f01011d,
						0x7f01011f,
						0x7f010147,
						0x7f010148,
						0x7f010149,
						0x7f01014a,
						0x7f01014b,
						0x7f01014c,
						0x7f01014d,
						0x7f01014e,
						0x7f01014f,
						0x7f010150,
						0x7f010151,
						0x7f010152,
						0x7f010153,
						0x7f010154,
						0x7f010155,
						0x7f010156,
						0x7f010157,
						0x7f010158,
						0x7f010159,
						0x7f01015a,
						0x7f01015b,
						0x7f01015c,
						0x7f01015d,
						0x7f01015e,
						0x7f01015f};
				
				ChipGroup = new int[] {
						0x7f010160,
						0x7f010161,
						0x7f010162,
						0x7f010163,
						0x7f010164,
						0x7f010165};
				
				CollapsingToolbarLayout = new int[] {
						0x7f010018,
						0x7f010166,
						0x7f010167,
						0x7f010168,
						0x7f010169,
						0x7f01016a,
						0x7f01016b,
						0x7f01016c,
						0x7f01016d,
						0x7f01016e,
						0x7f01016f,
						0x7f010170,
						0x7f010171,
						0x7f010172,
						0x7f010173,
						0x7f010174};
				
				CollapsingToolbarLayout_Layout = new int[] {
						0x7f010175,
						0x7f010176};
				
				ColorStateListItem = new int[] {
						0x010101a5,
						0x0101031f,
						0x7f0101d1};
				
				CompoundButton = new int[] {
						0x01010107,
						0x7f0100c5,
						0x7f0100c6};
				
				CoordinatorLayout = new int[] {
						0x7f0101c9,
						0x7f0101ca};
				
				CoordinatorLayout_Layout = new int[] {
						0x010100b3,
						0x7f0101cb,
						0x7f0101cc,
						0x7f0101cd,
						0x7f0101ce,
						0x7f0101cf,
						0x7f0101d0};
				
				DesignTheme = new int[] {
						0x7f010112,
						0x7f010113};
				
				DrawerArrowToggle = new int[] {
						0x7f0100c7,
						0x7f0100c8,
						0x7f0100c9,
						0x7f0100ca,
						0x7f0100cb,
						0x7f0100cc,
						0x7f0100cd,
						0x7f0100ce};
				
				FloatingActionButton = new int[] {
						0x7f010031,
						0x7f01010e,
						0x7f01010f,
						0x7f010119,
						0x7f01011d,
						0x7f01011f,
						0x7f010177,
						0x7f010178,
						0x7f010179,
						0x7f01017a,
						0x7f01017b,
						0x7f01017c,
						0x7f01017d};
				
				FloatingActionButton_Behavior_Layout = new int[] {
						0x7f01017e};
				
				FlowLayout = new int[] {
						0x7f01017f,
						0x7f010180};
				
				FontFamily = new int[] {
						0x7f0101d2,
						0x7f0101d3,
						0x7f0101d4,
						0x7f0101d5,
						0x7f0101d6,
						0x7f0101d7};
				
				FontFamilyFont = new int[] {
						0x01010532,
						0x01010533,
						0x0101053f,
						0x0101056f,
						0x01010570,
						0x7f0101d8,
						0x7f0101d9,
						0x7f0101da,
						0x7f0101db,
						0x7f0101dc};
				
				ForegroundLinearLayout = new int[] {
						0x01010109,
						0x01010200,
						0x7f010181};
				
				GradientColor = new int[] {
						0x0101019d,
						0x0101019e,
						0x010101a1,
						0x010101a2,
						0x010101a3,
						0x010101a4,
						0x01010201,
						0x0101020b,
						0x01010510,
						0x01010511,
						0x01010512,
						0x01010513};
				
				GradientColorItem = new int[] {
						0x010101a5,
						0x01010514};
				
				LinearLayoutCompat = new int[] {
						0x010100af,
						0x010100c4,
						0x01010126,
						0x01010127,
						0x01010128,
						0x7f010020,
						0x7f0100cf,
						0x7f0100d0,
						0x7f0100d1};
				
				LinearLayoutCompat_Layout = new int[] {
						0x010100b3,
						0x010100f4,
						0x010100f5,
						0x01010181};
				
				ListPopupWindow = new int[] {
						0x010102ac,
						0x010102ad};
				
				MaterialButton = new int[] {
						0x010101b7,
						0x010101b8,
						0x010101b9,
						0x010101ba,
						0x7f01001e,
						0x7f0100da,
						0x7f0100db,
						0x7f01010e,
						0x7f01010f,
						0x7f01011d,
						0x7f010120,
						0x7f010121,
						0x7f010182,
						0x7f010183,
						0x7f010184,
						0x7f010185};
				
				MaterialCardView = new int[] {
						0x7f010120,
						0x7f010121};
				
				MaterialComponentsTheme = new int[] {
						0x7f0100a0,
						0x7f0100a1,
						0x7f0100a2,
						0x7f0100a9,
						0x7f0100b7,
						0x7f010112,
						0x7f010113,
						0x7f010114,
						0x7f010115,
						0x7f010116,
						0x7f010117,
						0x7f010118,
						0x7f01011a,
						0x7f01011b,
						0x7f01011c,
						0x7f01011e,
						0x7f010122,
						0x7f010123,
						0x7f010124,
						0x7f010125,
						0x7f010126,
						0x7f010127,
						0x7f010128,
						0x7f010129,
						0x7f01012a,
						0x7f01012b,
						0x7f01012c,
						0x7f01012d,
						0x7f01012e,
						0x7f01012f,
						0x7f010130,
						0x7f010191};
				
				MenuGroup = new int[] {
						0x0101000e,
						0x010100d0,
						0x01010194,
						0x010101de,
						0x010101df,
						0x010101e0};
				
				MenuItem = new int[] {
						0x01010002,
						0x0101000e,
						0x010100d0,
						0x01010106,
						0x01010194,
						0x010101de,
						0x010101df,
						0x010101e1,
						0x010101e2,
						0x010101e3,
						0x010101e4,
						0x010101e5,
						0x0101026f,
						0x7f0100d2,
						0x7f0100d3,
						0x7f0100d4,
						0x7f0100d5,
						0x7f0100d6,
						0x7f0100d7,
						0x7f0100d8,
						0x7f0100d9,
						0x7f0100da,
						0x7f0100db};
				
				MenuView = new int[] {
						0x010100ae,
						0x0101012c,
						0x0101012d,
						0x0101012e,
						0x0101012f,
						0x01010130,
						0x01010131,
						0x7f0100dc,
						0x7f0100dd};
				
				NavigationView = new int[] {
						0x010100d4,
						0x010100dd,
						0x0101011f,
						0x7f010031,
						0x7f010186,
						0x7f010187,
						0x7f010188,
						0x7f010189,
						0x7f01018a,
						0x7f01018b,
						0x7f01018c,
						0x7f01018d};
				
				PopupWindow = new int[] {
						0x01010176,
						0x010102c9,
						0x7f0100de};
				
				PopupWindowBackgroundState = new int[] {
						0x7f0100df};
				
				RecycleListView = new int[] {
						0x7f0100e0,
						0x7f0100e1};
				
				RecyclerView = new int[] {
						0x010100c4,
						0x010100f1,
						0x7f010000,
						0x7f010001,
						0x7f010002,
						0x7f010003,
						0x7f010004,
						0x7f010005,
						0x7f010006,
						0x7f010007,
						0x7f010008};
				
				ScrimInsetsFrameLayout = new int[] {
						0x7f01018e};
				
				ScrollingViewBehavior_Layout = new int[] {
						0x7f01018f};
				
				SearchView = new int[] {
						0x010100da,
						0x0101011f,
						0x01010220,
						0x01010264,
						0x7f0100e2,
						0x7f0100e3,
						0x7f0100e4,
						0x7f0100e5,
						0x7f0100e6,
						0x7f0100e7,
						0x7f0100e8,
						0x7f0100e9,
						0x7f0100ea,
						0x7f0100eb,
						0x7f0100ec,
						0x7f0100ed,
						0x7f0100ee};
				
				Snackbar = new int[] {
						0x7f010190,
						0x7f010191};
				
				SnackbarLayout = new int[] {
						0x0101011f,
						0x7f010031,
						0x7f010192};
				
				Spinner = new int[] {
						0x010100b2,
						0x01010176,
						0x0101017b,
						0x01010262,
						0x7f010032};
				
				StateListDrawable = new int[] {
						0x0101011c,
						0x01010194,
						0x01010195,
						0x01010196,
						0x0101030c,
						0x0101030d};
				
				StateListDrawableItem = new int[] {
						0x01010199};
				
				SwitchCompat = new int[] {
						0x01010124,
						0x01010125,
						0x01010142,
						0x7f0100ef,
						0x7f0100f0,
						0x7f0100f1,
						0x7f0100f2,
						0x7f0100f3,
						0x7f0100f4,
						0x7f0100f5,
						0x7f0100f6,
						0x7f0100f7,
						0x7f0100f8,
						0x7f0100f9};
				
				TabItem = new int[] {
						0x01010002,
						0x010100f2,
						0x0101014f};
				
				TabLayout = new int[] {
						0x7f010193,
						0x7f010194,
						0x7f010195,
						0x7f010196,
						0x7f010197,
						0x7f010198,
						0x7f010199,
						0x7f01019a,
						0x7f01019b,
						0x7f01019c,
						0x7f01019d,
						0x7f01019e,
						0x7f01019f,
						0x7f0101a0,
						0x7f0101a1,
						0x7f0101a2,
						0x7f0101a3,
						0x7f0101a4,
						0x7f0101a5,
						0x7f0101a6,
						0x7f0101a7,
						0x7f0101a8,
						0x7f0101a9,
						0x7f0101aa,
						0x7f0101ab};
				
				TextAppearance = new int[] {
						0x01010095,
						0x01010096,
						0x01010097,
						0x01010098,
						0x0101009a,
						0x0101009b,
						0x01010161,
						0x01010162,
						0x01010163,
						0x01010164,
						0x010103ac,
						0x7f010043,
						0x7f010049};
				
				TextInputLayout = new int[] {
						0x0101009a,
						0x01010150,
						0x7f0101ac,
						0x7f0101ad,
						0x7f0101ae,
						0x7f0101af,
						0x7f0101b0,
						0x7f0101b1,
						0x7f0101b2,
						0x7f0101b3,
						0x7f0101b4,
						0x7f0101b5,
						0x7f0101b6,
						0x7f0101b7,
						0x7f0101b8,
						0x7f0101b9,
						0x7f0101ba,
						0x7f0101bb,
						0x7f0101bc,
						0x7f0101bd,
						0x7f0101be,
						0x7f0101bf,
						0x7f0101c0,
						0x7f0101c1,
						0x7f0101c2,
						0x7f0101c3,
						0x7f0101c4,
						0x7f0101c5};
				
				ThemeEnforcement = new int[] {
						0x01010034,
						0x7f0101c6,
						0x7f0101c7};
				
				Toolbar = new int[] {
						0x010100af,
						0x01010140,
						0x7f010018,
						0x7f01001b,
						0x7f01001f,
						0x7f01002b,
						0x7f01002c,
						0x7f01002d,
						0x7f01002e,
						0x7f01002f,
						0x7f010030,
						0x7f010032,
						0x7f0100fa,
						0x7f0100fb,
						0x7f0100fc,
						0x7f0100fd,
						0x7f0100fe,
						0x7f0100ff,
						0x7f010100,
						0x7f010101,
						0x7f010102,
						0x7f010103,
						0x7f010104,
						0x7f010105,
						0x7f010106,
						0x7f010107,
						0x7f010108,
						0x7f010109,
						0x7f01010a};
				
				View = new int[] {
						0x01010000,
						0x010100da,
						0x7f01010b,
						0x7f01010c,
						0x7f01010d};
				
				ViewBackgroundHelper = new int[] {
						0x010100d4,
						0x7f01010e,
						0x7f01010f};
				
				ViewStubCompat = new int[] {
						0x010100d0,
						0x010100f2,
						0x010100f3};
				
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
    }
}
#pragma warning restore 1591
