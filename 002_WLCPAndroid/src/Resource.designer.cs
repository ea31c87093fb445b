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
    }
}
#pragma warning restore 1591
