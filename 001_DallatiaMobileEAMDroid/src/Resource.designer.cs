#pragma warning disable 1591

namespace Dallatia.Mobile.EAM.Droid {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.2.4.160")]
    public partial class Resource {
        static Resource() {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public partial class Drawable {
            
            public const int abc_ab_share_pack_mtrl_alpha = 2131165190;
            
            public const int abc_action_bar_item_background_material = 2131165191;
            
            public const int abc_btn_borderless_material = 2131165192;
            
            public const int abc_btn_check_material = 2131165193;
            
            public const int abc_btn_check_material_anim = 2131165194;
            
            public const int abc_btn_check_to_on_mtrl_000 = 2131165195;
            
            public const int abc_btn_check_to_on_mtrl_015 = 2131165196;
            
            public const int abc_btn_colored_material = 2131165197;
            
            public const int abc_btn_default_mtrl_shape = 2131165198;
            
            public const int abc_btn_radio_material = 2131165199;
            
            public const int abc_btn_radio_material_anim = 2131165200;
            
            public const int abc_btn_radio_to_on_mtrl_000 = 2131165201;
            
            public const int abc_btn_radio_to_on_mtrl_015 = 2131165202;
            
            public const int abc_btn_switch_to_on_mtrl_00001 = 2131165203;
            
            public const int abc_btn_switch_to_on_mtrl_00012 = 2131165204;
            
            public const int abc_cab_background_internal_bg = 2131165205;
            
            public const int abc_cab_background_top_material = 2131165206;
            
            public const int abc_cab_background_top_mtrl_alpha = 2131165207;
            
            public const int abc_control_background_material = 2131165208;
            
            public const int abc_dialog_material_background = 2131165209;
            
            public const int abc_edit_text_material = 2131165210;
            
            public const int abc_ic_ab_back_material = 2131165211;
            
            public const int abc_ic_arrow_drop_right_black_24dp = 2131165212;
            
            public const int abc_ic_clear_material = 2131165213;
            
            public const int abc_ic_commit_search_api_mtrl_alpha = 2131165214;
            
            public const int abc_ic_go_search_api_material = 2131165215;
            
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165216;
            
            public const int abc_ic_menu_cut_mtrl_alpha = 2131165217;
            
            public const int abc_ic_menu_overflow_material = 2131165218;
            
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165219;
            
            public const int abc_ic_menu_selectall_mtrl_alpha = 2131165220;
            
            public const int abc_ic_menu_share_mtrl_alpha = 2131165221;
            
            public const int abc_ic_search_api_material = 2131165222;
            
            public const int abc_ic_star_black_16dp = 2131165223;
            
            public const int abc_ic_star_black_36dp = 2131165224;
            
            public const int abc_ic_star_black_48dp = 2131165225;
            
            public const int abc_ic_star_half_black_16dp = 2131165226;
            
            public const int abc_ic_star_half_black_36dp = 2131165227;
            
            public const int abc_ic_star_half_black_48dp = 2131165228;
            
            public const int abc_ic_voice_search_api_material = 2131165229;
            
            public const int abc_item_background_holo_dark = 2131165230;
            
            public const int abc_item_background_holo_light = 2131165231;
            
            public const int abc_list_divider_material = 2131165232;
            
            public const int abc_list_divider_mtrl_alpha = 2131165233;
            
            public const int abc_list_focused_holo = 2131165234;
            
            public const int abc_list_longpressed_holo = 2131165235;
            
            public const int abc_list_pressed_holo_dark = 2131165236;
            
            public const int abc_list_pressed_holo_light = 2131165237;
            
            public const int abc_list_selector_background_transition_holo_dark = 2131165238;
            
            public const int abc_list_selector_background_transition_holo_light = 2131165239;
            
            public const int abc_list_selector_disabled_holo_dark = 2131165240;
            
            public const int abc_list_selector_disabled_holo_light = 2131165241;
            
            public const int abc_list_selector_holo_dark = 2131165242;
            
            public const int abc_list_selector_holo_light = 2131165243;
            
            public const int abc_menu_hardkey_panel_mtrl_mult = 2131165244;
            
            public const int abc_popup_background_mtrl_mult = 2131165245;
            
            public const int abc_ratingbar_indicator_material = 2131165246;
            
            public const int abc_ratingbar_material = 2131165247;
            
            public const int abc_ratingbar_small_material = 2131165248;
            
            public const int abc_scrubber_control_off_mtrl_alpha = 2131165249;
            
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165250;
            
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165251;
            
            public const int abc_scrubber_primary_mtrl_alpha = 2131165252;
            
            public const int abc_scrubber_track_mtrl_alpha = 2131165253;
            
            public const int abc_seekbar_thumb_material = 2131165254;
            
            public const int abc_seekbar_tick_mark_material = 2131165255;
            
            public const int abc_seekbar_track_material = 2131165256;
            
            public const int abc_spinner_mtrl_am_alpha = 2131165257;
            
            public const int abc_spinner_textfield_background_material = 2131165258;
            
            public const int abc_switch_thumb_material = 2131165259;
            
            public const int abc_switch_track_mtrl_alpha = 2131165260;
            
            public const int abc_tab_indicator_material = 2131165261;
            
            public const int abc_tab_indicator_mtrl_alpha = 2131165262;
            
            public const int abc_text_cursor_material = 2131165263;
            
            public const int abc_text_select_handle_left_mtrl_dark = 2131165264;
            
            public const int abc_text_select_handle_left_mtrl_light = 2131165265;
            
            public const int abc_text_select_handle_middle_mtrl_dark = 2131165266;
            
            public const int abc_text_select_handle_middle_mtrl_light = 2131165267;
            
            public const int abc_text_select_handle_right_mtrl_dark = 2131165268;
            
            public const int abc_text_select_handle_right_mtrl_light = 2131165269;
            
            public const int abc_textfield_activated_mtrl_alpha = 2131165270;
            
            public const int abc_textfield_default_mtrl_alpha = 2131165271;
            
            public const int abc_textfield_search_activated_mtrl_alpha = 2131165272;
            
            public const int abc_textfield_search_default_mtrl_alpha = 2131165273;
            
            public const int abc_textfield_search_material = 2131165274;
            
            public const int abc_vector_test = 2131165275;
            
            public const int AcceptWhiteIcon = 2131165276;
            
            public const int AccountRecoveryPopupIcon = 2131165277;
            
            public const int AddGrpMemIcon = 2131165278;
            
            public const int AddNewComponentGreyIcon = 2131165279;
            
            public const int AddProdToProjPopUpIcon = 2131165280;
            
            public const int AddProdToProjWhiteIcon = 2131165281;
            
            public const int AddToProjectIcon = 2131165282;
            
            public const int AlertPopupIcon = 2131165283;
            
            public const int AlertTrianglePageIcon = 2131165284;
            
            public const int AppIcon = 2131165285;
            
            public const int AppStartLogo = 2131165286;
            
            public const int AuthenticatedShieldIcon = 2131165287;
            
            public const int AuthenticateGreyIcon = 2131165288;
            
            public const int AuthSuccessPageIcon = 2131165289;
            
            public const int Avatar1 = 2131165290;
            
            public const int Avatar10 = 2131165291;
            
            public const int Avatar11 = 2131165292;
            
            public const int Avatar12 = 2131165293;
            
            public const int Avatar13 = 2131165294;
            
            public const int Avatar14 = 2131165295;
            
            public const int Avatar15 = 2131165296;
            
            public const int Avatar16 = 2131165297;
            
            public const int Avatar17 = 2131165298;
            
            public const int Avatar18 = 2131165299;
            
            public const int Avatar19 = 2131165300;
            
            public const int Avatar2 = 2131165301;
            
            public const int Avatar20 = 2131165302;
            
            public const int Avatar21 = 2131165303;
            
            public const int Avatar22 = 2131165304;
            
            public const int Avatar23 = 2131165305;
            
            public const int Avatar24 = 2131165306;
            
            public const int Avatar25 = 2131165307;
            
            public const int Avatar26 = 2131165308;
            
            public const int Avatar27 = 2131165309;
            
            public const int Avatar28 = 2131165310;
            
            public const int Avatar29 = 2131165311;
            
            public const int Avatar3 = 2131165312;
            
            public const int Avatar30 = 2131165313;
            
            public const int Avatar4 = 2131165314;
            
            public const int Avatar5 = 2131165315;
            
            public const int Avatar6 = 2131165316;
            
            public const int Avatar7 = 2131165317;
            
            public const int Avatar8 = 2131165318;
            
            public const int Avatar9 = 2131165319;
            
            public const int avd_hide_password = 2131165320;
            
            public const int avd_show_password = 2131165321;
            
            public const int BOMPageIcon = 2131165322;
            
            public const int BoxCorners = 2131165323;
            
            public const int btn_checkbox = 2131165324;
            
            public const int btn_checkbox_checked = 2131165325;
            
            public const int btn_checkbox_checked_mtrl = 2131165326;
            
            public const int btn_checkbox_checked_to_indeterminate_animation = 2131165327;
            
            public const int btn_checkbox_checked_to_unchecked_animation = 2131165328;
            
            public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131165329;
            
            public const int btn_checkbox_indeterminate = 2131165330;
            
            public const int btn_checkbox_indeterminate_to_checked_animation = 2131165331;
            
            public const int btn_checkbox_indeterminate_to_unchecked_animation = 2131165332;
            
            public const int btn_checkbox_unchecked = 2131165333;
            
            public const int btn_checkbox_unchecked_mtrl = 2131165334;
            
            public const int btn_checkbox_unchecked_to_checked_animation = 2131165335;
            
            public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131165336;
            
            public const int btn_checkbox_unchecked_to_indeterminate_animation = 2131165337;
            
            public const int btn_radio_off_mtrl = 2131165338;
            
            public const int btn_radio_off_to_on_mtrl_animation = 2131165339;
            
            public const int btn_radio_on_mtrl = 2131165340;
            
            public const int btn_radio_on_to_off_mtrl_animation = 2131165341;
            
            public const int BuyTestDataIcon = 2131165342;
            
            public const int BuyTestDataPageIcon = 2131165343;
            
            public const int ChangeAdminPopupIcon = 2131165344;
            
            public const int ChangePasswordIcon = 2131165345;
            
            public const int CheckCircleWhiteIcon = 2131165346;
            
            public const int clear_button_icon = 2131165347;
            
            public const int common_full_open_on_phone = 2131165348;
            
            public const int common_google_signin_btn_icon_dark = 2131165349;
            
            public const int common_google_signin_btn_icon_dark_focused = 2131165350;
            
            public const int common_google_signin_btn_icon_dark_normal = 2131165351;
            
            public const int common_google_signin_btn_icon_dark_normal_background = 2131165352;
            
            public const int common_google_signin_btn_icon_disabled = 2131165353;
            
            public const int common_google_signin_btn_icon_light = 2131165354;
            
            public const int common_google_signin_btn_icon_light_focused = 2131165355;
            
            public const int common_google_signin_btn_icon_light_normal = 2131165356;
            
            public const int common_google_signin_btn_icon_light_normal_background = 2131165357;
            
            public const int common_google_signin_btn_text_dark = 2131165358;
            
            public const int common_google_signin_btn_text_dark_focused = 2131165359;
            
            public const int common_google_signin_btn_text_dark_normal = 2131165360;
            
            public const int common_google_signin_btn_text_dark_normal_background = 2131165361;
            
            public const int common_google_signin_btn_text_disabled = 2131165362;
            
            public const int common_google_signin_btn_text_light = 2131165363;
            
            public const int common_google_signin_btn_text_light_focused = 2131165364;
            
            public const int common_google_signin_btn_text_light_normal = 2131165365;
            
            public const int common_google_signin_btn_text_light_normal_background = 2131165366;
            
            public const int ContactMemberIcon = 2131165367;
            
            public const int ContractorIcon = 2131165368;
            
            public const int CreateNewFolderWhite = 2131165369;
            
            public const int DeleteAllIcon = 2131165370;
            
            public const int DeleteGreyIcon = 2131165371;
            
            public const int design_bottom_navigation_item_background = 2131165372;
            
            public const int design_fab_background = 2131165373;
            
            public const int design_ic_visibility = 2131165374;
            
            public const int design_ic_visibility_off = 2131165375;
            
            public const int design_password_eye = 2131165376;
            
            public const int design_snackbar_background = 2131165377;
            
            public const int DownArrowBlueIcon = 2131165378;
            
            public const int DownArrowIcon = 2131165379;
            
            public const int Dallatia_Logo = 2131165380;
            
            public const int DallatiaNavIcon = 2131165381;
            
            public const int EditIcon = 2131165382;
            
            public const int EditWhiteIcon = 2131165383;
            
            public const int EPAS_Logo = 2131165384;
            
            public const int FavouriteIcon = 2131165385;
            
            public const int FlashIcon = 2131165386;
            
            public const int GlobeBlackIcon = 2131165387;
            
            public const int googleg_disabled_color_18 = 2131165388;
            
            public const int googleg_standard_color_18 = 2131165389;
            
            public const int GreyCloseIcon = 2131165390;
            
            public const int GroupAddIcon = 2131165391;
            
            public const int GroupAddPrimaryIcon = 2131165392;
            
            public const int GroupAdminGreyIcon = 2131165393;
            
            public const int GroupAdminIcon = 2131165394;
            
            public const int GroupAdminPageIcon = 2131165395;
            
            public const int GroupEndPopupIcon = 2131165396;
            
            public const int GroupMemberAddPopupIcon = 2131165397;
            
            public const int GroupMemberPageIcon = 2131165398;
            
            public const int Help_Home1 = 2131165399;
            
            public const int Help_Home2 = 2131165400;
            
            public const int Help_MyLibrary1 = 2131165401;
            
            public const int Help_MyLibrary2 = 2131165402;
            
            public const int Help_MyLibrary3 = 2131165403;
            
            public const int Help_MyProfile = 2131165404;
            
            public const int Help_MyProject1 = 2131165405;
            
            public const int Help_MyProject2 = 2131165406;
            
            public const int Help_MyProject3 = 2131165407;
            
            public const int Help_MyProject4 = 2131165408;
            
            public const int Help_MyProject5 = 2131165409;
            
            public const int Help_Scanner1 = 2131165410;
            
            public const int Help_Scanner2 = 2131165411;
            
            public const int Help_Scanner3 = 2131165412;
            
            public const int HelpGrayIcon = 2131165413;
            
            public const int HelpPageBlueIcon = 2131165414;
            
            public const int HidePass = 2131165415;
            
            public const int HomeScreenHelpImg = 2131165416;
            
            public const int ic_audiotrack_dark = 2131165417;
            
            public const int ic_audiotrack_light = 2131165418;
            
            public const int ic_checked_checkbox = 2131165419;
            
            public const int ic_dialog_close_dark = 2131165420;
            
            public const int ic_dialog_close_light = 2131165421;
            
            public const int ic_group_collapse_00 = 2131165422;
            
            public const int ic_group_collapse_01 = 2131165423;
            
            public const int ic_group_collapse_02 = 2131165424;
            
            public const int ic_group_collapse_03 = 2131165425;
            
            public const int ic_group_collapse_04 = 2131165426;
            
            public const int ic_group_collapse_05 = 2131165427;
            
            public const int ic_group_collapse_06 = 2131165428;
            
            public const int ic_group_collapse_07 = 2131165429;
            
            public const int ic_group_collapse_08 = 2131165430;
            
            public const int ic_group_collapse_09 = 2131165431;
            
            public const int ic_group_collapse_10 = 2131165432;
            
            public const int ic_group_collapse_11 = 2131165433;
            
            public const int ic_group_collapse_12 = 2131165434;
            
            public const int ic_group_collapse_13 = 2131165435;
            
            public const int ic_group_collapse_14 = 2131165436;
            
            public const int ic_group_collapse_15 = 2131165437;
            
            public const int ic_group_expand_00 = 2131165438;
            
            public const int ic_group_expand_01 = 2131165439;
            
            public const int ic_group_expand_02 = 2131165440;
            
            public const int ic_group_expand_03 = 2131165441;
            
            public const int ic_group_expand_04 = 2131165442;
            
            public const int ic_group_expand_05 = 2131165443;
            
            public const int ic_group_expand_06 = 2131165444;
            
            public const int ic_group_expand_07 = 2131165445;
            
            public const int ic_group_expand_08 = 2131165446;
            
            public const int ic_group_expand_09 = 2131165447;
            
            public const int ic_group_expand_10 = 2131165448;
            
            public const int ic_group_expand_11 = 2131165449;
            
            public const int ic_group_expand_12 = 2131165450;
            
            public const int ic_group_expand_13 = 2131165451;
            
            public const int ic_group_expand_14 = 2131165452;
            
            public const int ic_group_expand_15 = 2131165453;
            
            public const int ic_media_pause_dark = 2131165454;
            
            public const int ic_media_pause_light = 2131165455;
            
            public const int ic_media_play_dark = 2131165456;
            
            public const int ic_media_play_light = 2131165457;
            
            public const int ic_media_stop_dark = 2131165458;
            
            public const int ic_media_stop_light = 2131165459;
            
            public const int ic_mr_button_connected_00_dark = 2131165460;
            
            public const int ic_mr_button_connected_00_light = 2131165461;
            
            public const int ic_mr_button_connected_01_dark = 2131165462;
            
            public const int ic_mr_button_connected_01_light = 2131165463;
            
            public const int ic_mr_button_connected_02_dark = 2131165464;
            
            public const int ic_mr_button_connected_02_light = 2131165465;
            
            public const int ic_mr_button_connected_03_dark = 2131165466;
            
            public const int ic_mr_button_connected_03_light = 2131165467;
            
            public const int ic_mr_button_connected_04_dark = 2131165468;
            
            public const int ic_mr_button_connected_04_light = 2131165469;
            
            public const int ic_mr_button_connected_05_dark = 2131165470;
            
            public const int ic_mr_button_connected_05_light = 2131165471;
            
            public const int ic_mr_button_connected_06_dark = 2131165472;
            
            public const int ic_mr_button_connected_06_light = 2131165473;
            
            public const int ic_mr_button_connected_07_dark = 2131165474;
            
            public const int ic_mr_button_connected_07_light = 2131165475;
            
            public const int ic_mr_button_connected_08_dark = 2131165476;
            
            public const int ic_mr_button_connected_08_light = 2131165477;
            
            public const int ic_mr_button_connected_09_dark = 2131165478;
            
            public const int ic_mr_button_connected_09_light = 2131165479;
            
            public const int ic_mr_button_connected_10_dark = 2131165480;
            
            public const int ic_mr_button_connected_10_light = 2131165481;
            
            public const int ic_mr_button_connected_11_dark = 2131165482;
            
            public const int ic_mr_button_connected_11_light = 2131165483;
            
            public const int ic_mr_button_connected_12_dark = 2131165484;
            
            public const int ic_mr_button_connected_12_light = 2131165485;
            
            public const int ic_mr_button_connected_13_dark = 2131165486;
            
            public const int ic_mr_button_connected_13_light = 2131165487;
            
            public const int ic_mr_button_connected_14_dark = 2131165488;
            
            public const int ic_mr_button_connected_14_light = 2131165489;
            
            public const int ic_mr_button_connected_15_dark = 2131165490;
            
            public const int ic_mr_button_connected_15_light = 2131165491;
            
            public const int ic_mr_button_connected_16_dark = 2131165492;
            
            public const int ic_mr_button_connected_16_light = 2131165493;
            
            public const int ic_mr_button_connected_17_dark = 2131165494;
            
            public const int ic_mr_button_connected_17_light = 2131165495;
            
            public const int ic_mr_button_connected_18_dark = 2131165496;
            
            public const int ic_mr_button_connected_18_light = 2131165497;
            
            public const int ic_mr_button_connected_19_dark = 2131165498;
            
            public const int ic_mr_button_connected_19_light = 2131165499;
            
            public const int ic_mr_button_connected_20_dark = 2131165500;
            
            public const int ic_mr_button_connected_20_light = 2131165501;
            
            public const int ic_mr_button_connected_21_dark = 2131165502;
            
            public const int ic_mr_button_connected_21_light = 2131165503;
            
            public const int ic_mr_button_connected_22_dark = 2131165504;
            
            public const int ic_mr_button_connected_22_light = 2131165505;
            
            public const int ic_mr_button_connected_23_dark = 2131165506;
            
            public const int ic_mr_button_connected_23_light = 2131165507;
            
            public const int ic_mr_button_connected_24_dark = 2131165508;
            
            public const int ic_mr_button_connected_24_light = 2131165509;
            
            public const int ic_mr_button_connected_25_dark = 2131165510;
            
            public const int ic_mr_button_connected_25_light = 2131165511;
            
            public const int ic_mr_button_connected_26_dark = 2131165512;
            
            public const int ic_mr_button_connected_26_light = 2131165513;
            
            public const int ic_mr_button_connected_27_dark = 2131165514;
            
            public const int ic_mr_button_connected_27_light = 2131165515;
            
            public const int ic_mr_button_connected_28_dark = 2131165516;
            
            public const int ic_mr_button_connected_28_light = 2131165517;
            
            public const int ic_mr_button_connected_29_dark = 2131165518;
            
            public const int ic_mr_button_connected_29_light = 2131165519;
            
            public const int ic_mr_button_connected_30_dark = 2131165520;
            
            public const int ic_mr_button_connected_30_light = 2131165521;
            
            public const int ic_mr_button_connecting_00_dark = 2131165522;
            
            public const int ic_mr_button_connecting_00_light = 2131165523;
            
            public const int ic_mr_button_connecting_01_dark = 2131165524;
            
            public const int ic_mr_button_connecting_01_light = 2131165525;
            
            public const int ic_mr_button_connecting_02_dark = 2131165526;
            
            public const int ic_mr_button_connecting_02_light = 2131165527;
            
            public const int ic_mr_button_connecting_03_dark = 2131165528;
            
            public const int ic_mr_button_connecting_03_light = 2131165529;
            
            public const int ic_mr_button_connecting_04_dark = 2131165530;
            
            public const int ic_mr_button_connecting_04_light = 2131165531;
            
            public const int ic_mr_button_connecting_05_dark = 2131165532;
            
            public const int ic_mr_button_connecting_05_light = 2131165533;
            
            public const int ic_mr_button_connecting_06_dark = 2131165534;
            
            public const int ic_mr_button_connecting_06_light = 2131165535;
            
            public const int ic_mr_button_connecting_07_dark = 2131165536;
            
            public const int ic_mr_button_connecting_07_light = 2131165537;
            
            public const int ic_mr_button_connecting_08_dark = 2131165538;
            
            public const int ic_mr_button_connecting_08_light = 2131165539;
            
            public const int ic_mr_button_connecting_09_dark = 2131165540;
            
            public const int ic_mr_button_connecting_09_light = 2131165541;
            
            public const int ic_mr_button_connecting_10_dark = 2131165542;
            
            public const int ic_mr_button_connecting_10_light = 2131165543;
            
            public const int ic_mr_button_connecting_11_dark = 2131165544;
            
            public const int ic_mr_button_connecting_11_light = 2131165545;
            
            public const int ic_mr_button_connecting_12_dark = 2131165546;
            
            public const int ic_mr_button_connecting_12_light = 2131165547;
            
            public const int ic_mr_button_connecting_13_dark = 2131165548;
            
            public const int ic_mr_button_connecting_13_light = 2131165549;
            
            public const int ic_mr_button_connecting_14_dark = 2131165550;
            
            public const int ic_mr_button_connecting_14_light = 2131165551;
            
            public const int ic_mr_button_connecting_15_dark = 2131165552;
            
            public const int ic_mr_button_connecting_15_light = 2131165553;
            
            public const int ic_mr_button_connecting_16_dark = 2131165554;
            
            public const int ic_mr_button_connecting_16_light = 2131165555;
            
            public const int ic_mr_button_connecting_17_dark = 2131165556;
            
            public const int ic_mr_button_connecting_17_light = 2131165557;
            
            public const int ic_mr_button_connecting_18_dark = 2131165558;
            
            public const int ic_mr_button_connecting_18_light = 2131165559;
            
            public const int ic_mr_button_connecting_19_dark = 2131165560;
            
            public const int ic_mr_button_connecting_19_light = 2131165561;
            
            public const int ic_mr_button_connecting_20_dark = 2131165562;
            
            public const int ic_mr_button_connecting_20_light = 2131165563;
            
            public const int ic_mr_button_connecting_21_dark = 2131165564;
            
            public const int ic_mr_button_connecting_21_light = 2131165565;
            
            public const int ic_mr_button_connecting_22_dark = 2131165566;
            
            public const int ic_mr_button_connecting_22_light = 2131165567;
            
            public const int ic_mr_button_connecting_23_dark = 2131165568;
            
            public const int ic_mr_button_connecting_23_light = 2131165569;
            
            public const int ic_mr_button_connecting_24_dark = 2131165570;
            
            public const int ic_mr_button_connecting_24_light = 2131165571;
            
            public const int ic_mr_button_connecting_25_dark = 2131165572;
            
            public const int ic_mr_button_connecting_25_light = 2131165573;
            
            public const int ic_mr_button_connecting_26_dark = 2131165574;
            
            public const int ic_mr_button_connecting_26_light = 2131165575;
            
            public const int ic_mr_button_connecting_27_dark = 2131165576;
            
            public const int ic_mr_button_connecting_27_light = 2131165577;
            
            public const int ic_mr_button_connecting_28_dark = 2131165578;
            
            public const int ic_mr_button_connecting_28_light = 2131165579;
            
            public const int ic_mr_button_connecting_29_dark = 2131165580;
            
            public const int ic_mr_button_connecting_29_light = 2131165581;
            
            public const int ic_mr_button_connecting_30_dark = 2131165582;
            
            public const int ic_mr_button_connecting_30_light = 2131165583;
            
            public const int ic_mr_button_disabled_dark = 2131165584;
            
            public const int ic_mr_button_disabled_light = 2131165585;
            
            public const int ic_mr_button_disconnected_dark = 2131165586;
            
            public const int ic_mr_button_disconnected_light = 2131165587;
            
            public const int ic_mr_button_grey = 2131165588;
            
            public const int ic_mtrl_checked_circle = 2131165589;
            
            public const int ic_mtrl_chip_checked_black = 2131165590;
            
            public const int ic_mtrl_chip_checked_circle = 2131165591;
            
            public const int ic_mtrl_chip_close_circle = 2131165592;
            
            public const int ic_unchecked_checkbox = 2131165593;
            
            public const int ic_vol_mute = 2131165594;
            
            public const int ic_vol_type_speaker_dark = 2131165595;
            
            public const int ic_vol_type_speaker_group_dark = 2131165596;
            
            public const int ic_vol_type_speaker_group_light = 2131165597;
            
            public const int ic_vol_type_speaker_light = 2131165598;
            
            public const int ic_vol_type_tv_dark = 2131165599;
            
            public const int ic_vol_type_tv_light = 2131165600;
            
            public const int ic_vol_unmute = 2131165601;
            
            public const int input_layout_drop_down_icon = 2131165602;
            
            public const int inputlayout_togglecollapseicon = 2131165603;
            
            public const int inputlayout_togglevisibleicon = 2131165604;
            
            public const int InSufficientTokenPageIcon = 2131165605;
            
            public const int LeaveGroupPopupIcon = 2131165606;
            
            public const int LeaveIcon = 2131165607;
            
            public const int LocationBlueIcon = 2131165608;
            
            public const int MailIcon = 2131165609;
            
            public const int MakeAdminPopupIcon = 2131165610;
            
            public const int ManageAccessPageIcon = 2131165611;
            
            public const int ManagedAccessGrayIcon = 2131165612;
            
            public const int ManagedAccessIcon = 2131165613;
            
            public const int material_ic_calendar_black_24dp = 2131165614;
            
            public const int material_ic_clear_black_24dp = 2131165615;
            
            public const int material_ic_edit_black_24dp = 2131165616;
            
            public const int material_ic_keyboard_arrow_left_black_24dp = 2131165617;
            
            public const int material_ic_keyboard_arrow_right_black_24dp = 2131165618;
            
            public const int material_ic_menu_arrow_down_black_24dp = 2131165619;
            
            public const int material_ic_menu_arrow_up_black_24dp = 2131165620;
            
            public const int MemberDeletePopupIcon = 2131165621;
            
            public const int MenuEllipseGreyIcon = 2131165622;
            
            public const int MenuEllipseWhiteIcon = 2131165623;
            
            public const int MicIcon = 2131165624;
            
            public const int mr_button_connected_dark = 2131165625;
            
            public const int mr_button_connected_light = 2131165626;
            
            public const int mr_button_connecting_dark = 2131165627;
            
            public const int mr_button_connecting_light = 2131165628;
            
            public const int mr_button_dark = 2131165629;
            
            public const int mr_button_dark_static = 2131165630;
            
            public const int mr_button_light = 2131165631;
            
            public const int mr_button_light_static = 2131165632;
            
            public const int mr_cast_checkbox = 2131165633;
            
            public const int mr_cast_group_seekbar_track = 2131165634;
            
            public const int mr_cast_mute_button = 2131165635;
            
            public const int mr_cast_route_seekbar_track = 2131165636;
            
            public const int mr_cast_stop = 2131165637;
            
            public const int mr_cast_thumb = 2131165638;
            
            public const int mr_dialog_close_dark = 2131165639;
            
            public const int mr_dialog_close_light = 2131165640;
            
            public const int mr_dialog_material_background_dark = 2131165641;
            
            public const int mr_dialog_material_background_light = 2131165642;
            
            public const int mr_group_collapse = 2131165643;
            
            public const int mr_group_expand = 2131165644;
            
            public const int mr_media_pause_dark = 2131165645;
            
            public const int mr_media_pause_light = 2131165646;
            
            public const int mr_media_play_dark = 2131165647;
            
            public const int mr_media_play_light = 2131165648;
            
            public const int mr_media_stop_dark = 2131165649;
            
            public const int mr_media_stop_light = 2131165650;
            
            public const int mr_vol_type_audiotrack_dark = 2131165651;
            
            public const int mr_vol_type_audiotrack_light = 2131165652;
            
            public const int mtrl_dialog_background = 2131165653;
            
            public const int mtrl_dropdown_arrow = 2131165654;
            
            public const int mtrl_ic_arrow_drop_down = 2131165655;
            
            public const int mtrl_ic_arrow_drop_up = 2131165656;
            
            public const int mtrl_ic_cancel = 2131165657;
            
            public const int mtrl_ic_error = 2131165658;
            
            public const int mtrl_popupmenu_background = 2131165659;
            
            public const int mtrl_popupmenu_background_dark = 2131165660;
            
            public const int mtrl_tabs_default_indicator = 2131165661;
            
            public const int MyGroupIcon24 = 2131165662;
            
            public const int MyGroupIcon48 = 2131165663;
            
            public const int MyGroupIcon96 = 2131165664;
            
            public const int MyProjectIcon = 2131165665;
            
            public const int navigation_empty_icon = 2131165666;
            
            public const int NavigationBarMenuIcon = 2131165667;
            
            public const int NotAuthenticatedRedIcon = 2131165668;
            
            public const int NotFavouriteIcon = 2131165669;
            
            public const int notification_action_background = 2131165670;
            
            public const int notification_bg = 2131165671;
            
            public const int notification_bg_low = 2131165672;
            
            public const int notification_bg_low_normal = 2131165673;
            
            public const int notification_bg_low_pressed = 2131165674;
            
            public const int notification_bg_normal = 2131165675;
            
            public const int notification_bg_normal_pressed = 2131165676;
            
            public const int notification_icon_background = 2131165677;
            
            public const int notification_template_icon_bg = 2131165678;
            
            public const int notification_template_icon_low_bg = 2131165679;
            
            public const int notification_tile_bg = 2131165680;
            
            public const int notify_panel_notification_icon_bg = 2131165681;
            
            public const int PersonalInfoBlueIcon = 2131165682;
            
            public const int PhoneBlueIcon = 2131165683;
            
            public const int PlaceHolderImage = 2131165684;
            
            public const int ProductMemberIcon = 2131165685;
            
            public const int ProductUsersIcon = 2131165686;
            
            public const int ProfileIcon = 2131165687;
            
            public const int ProjectInfoBlueIcon = 2131165688;
            
            public const int ProjectProductIcon = 2131165689;
            
            public const int QRCodeIcon = 2131165690;
            
            public const int QRIcon = 2131165691;
            
            public const int RadioCheckIcon = 2131165692;
            
            public const int RadioUncheckIcon = 2131165693;
            
            public const int ReadOnlyIcon = 2131165694;
            
            public const int RegisterIcon = 2131165695;
            
            public const int RejectBlueIcon = 2131165696;
            
            public const int RejectInviteIcon = 2131165697;
            
            public const int RememberMeSelected = 2131165698;
            
            public const int RememberMeUnselected = 2131165699;
            
            public const int ReportBlueIcon = 2131165700;
            
            public const int ReportIssueRedIcon = 2131165701;
            
            public const int RightArrowIcon = 2131165702;
            
            public const int SaveWhiteIcon = 2131165703;
            
            public const int ScanErrorIcon = 2131165704;
            
            public const int ScanGreyIcon = 2131165705;
            
            public const int ScanHistoryIcon = 2131165706;
            
            public const int ScanIcon = 2131165707;
            
            public const int SendReportWhiteIcon = 2131165708;
            
            public const int SendWhiteSmallIcon = 2131165709;
            
            public const int ShareGreyIcon = 2131165710;
            
            public const int ShowPass = 2131165711;
            
            public const int SortByAZIcon = 2131165712;
            
            public const int SortByDateGreyIcon = 2131165713;
            
            public const int SortByLocation = 2131165714;
            
            public const int SortIcon = 2131165715;
            
            public const int splashscreen = 2131165716;
            
            public const int SuccessPopIconBlue = 2131165717;
            
            public const int SuccessPopupIcon = 2131165718;
            
            public const int SwapPageIcon = 2131165719;
            
            public const int TabBarHomeActiveIcon = 2131165720;
            
            public const int TabBarHomeInactiveIcon = 2131165721;
            
            public const int TabBarMyLibraryActiveIcon = 2131165722;
            
            public const int TabBarMyLibraryInactiveIcon = 2131165723;
            
            public const int TabBarMyProjectActiveIcon = 2131165724;
            
            public const int TabBarMyProjectInactiveIcon = 2131165725;
            
            public const int TechnicianIcon = 2131165726;
            
            public const int test_custom_background = 2131165727;
            
            public const int TestDataPageIcon = 2131165728;
            
            public const int tooltip_frame_dark = 2131165729;
            
            public const int tooltip_frame_light = 2131165730;
            
            public const int TryAgainWhiteIcon = 2131165731;
            
            public const int UserGroupIcon = 2131165732;
            
            public const int UserTypes = 2131165733;
            
            public const int UserTypesTable = 2131165734;
            
            public const int WarningYellowPageIcon = 2131165735;
            
            public const int WhiteCloseIcon = 2131165736;
            
            public const int showpassword = 2131165737;
            
            public const int hidepassword = 2131165738;
        }
        
        public partial class Style {
            
            static Style() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        
        public partial class Styleable {
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
            
            public static int[] ActionBar = new int[] {
                    2130903092,
                    2130903099,
                    2130903100,
                    2130903225,
                    2130903226,
                    2130903227,
                    2130903228,
                    2130903229,
                    2130903230,
                    2130903257,
                    2130903266,
                    2130903267,
                    2130903287,
                    2130903351,
                    2130903357,
                    2130903363,
                    2130903364,
                    2130903367,
                    2130903379,
                    2130903393,
                    2130903445,
                    2130903494,
                    2130903519,
                    2130903526,
                    2130903527,
                    2130903606,
                    2130903609,
                    2130903692,
                    2130903702};
            
            public static int[] ActionBarLayout = new int[] {
                    16842931};
            
            public static int[] ActionMenuItemView = new int[] {
                    16843071};
            
            public static int[] ActionMenuView = new int[] {
                    -1};
            
            public static int[] ActionMode = new int[] {
                    2130903092,
                    2130903099,
                    2130903194,
                    2130903351,
                    2130903609,
                    2130903702};
            
            public static int[] ActivityChooserView = new int[] {
                    2130903306,
                    2130903380};
            
            public static int[] AlertDialog = new int[] {
                    16842994,
                    2130903142,
                    2130903143,
                    2130903434,
                    2130903435,
                    2130903491,
                    2130903571,
                    2130903573};
            
            public static int[] AnimatedStateListDrawableCompat = new int[] {
                    16843036,
                    16843156,
                    16843157,
                    16843158,
                    16843532,
                    16843533};
            
            public static int[] AnimatedStateListDrawableItem = new int[] {
                    16842960,
                    16843161};
            
            public static int[] AnimatedStateListDrawableTransition = new int[] {
                    16843161,
                    16843849,
                    16843850,
                    16843851};
            
            public static int[] AppBarLayout = new int[] {
                    16842964,
                    16843919,
                    16844096,
                    2130903287,
                    2130903307,
                    2130903426,
                    2130903427,
                    2130903600};
            
            public static int[] AppBarLayoutStates = new int[] {
                    2130903593,
                    2130903594,
                    2130903597,
                    2130903598};
            
            public static int[] AppBarLayout_Layout = new int[] {
                    2130903424,
                    2130903425};
            
            public static int[] AppCompatImageView = new int[] {
                    16843033,
                    2130903585,
                    2130903690,
                    2130903691};
            
            public static int[] AppCompatSeekBar = new int[] {
                    16843074,
                    2130903687,
                    2130903688,
                    2130903689};
            
            public static int[] AppCompatTextHelper = new int[] {
                    16842804,
                    16843117,
                    16843118,
                    16843119,
                    16843120,
                    16843666,
                    16843667};
            
            public static int[] AppCompatTextView = new int[] {
                    16842804,
                    2130903087,
                    2130903088,
                    2130903089,
                    2130903090,
                    2130903091,
                    2130903271,
                    2130903272,
                    2130903273,
                    2130903274,
                    2130903276,
                    2130903277,
                    2130903278,
                    2130903279,
                    2130903331,
                    2130903334,
                    2130903342,
                    2130903413,
                    2130903428,
                    2130903645,
                    2130903673};
            
            public static int[] AppCompatTheme = new int[] {
                    16842839,
                    16842926,
                    2130903040,
                    2130903041,
                    2130903042,
                    2130903043,
                    2130903044,
                    2130903045,
                    2130903046,
                    2130903047,
                    2130903048,
                    2130903049,
                    2130903050,
                    2130903051,
                    2130903052,
                    2130903054,
                    2130903055,
                    2130903056,
                    2130903057,
                    2130903058,
                    2130903059,
                    2130903060,
                    2130903061,
                    2130903062,
                    2130903063,
                    2130903064,
                    2130903065,
                    2130903066,
                    2130903067,
                    2130903068,
                    2130903069,
                    2130903070,
                    2130903074,
                    2130903075,
                    2130903076,
                    2130903077,
                    2130903078,
                    2130903086,
                    2130903119,
                    2130903135,
                    2130903136,
                    2130903137,
                    2130903138,
                    2130903139,
                    2130903145,
                    2130903146,
                    2130903157,
                    2130903165,
                    2130903201,
                    2130903202,
                    2130903203,
                    2130903204,
                    2130903205,
                    2130903206,
                    2130903207,
                    2130903214,
                    2130903215,
                    2130903222,
                    2130903237,
                    2130903263,
                    2130903264,
                    2130903265,
                    2130903268,
                    2130903270,
                    2130903282,
                    2130903283,
                    2130903284,
                    2130903285,
                    2130903286,
                    2130903363,
                    2130903378,
                    2130903430,
                    2130903431,
                    2130903432,
                    2130903433,
                    2130903436,
                    2130903437,
                    2130903438,
                    2130903439,
                    2130903440,
                    2130903441,
                    2130903442,
                    2130903443,
                    2130903444,
                    2130903506,
                    2130903507,
                    2130903508,
                    2130903518,
                    2130903520,
                    2130903530,
                    2130903532,
                    2130903533,
                    2130903534,
                    2130903545,
                    2130903546,
                    2130903559,
                    2130903560,
                    2130903582,
                    2130903583,
                    2130903617,
                    2130903656,
                    2130903658,
                    2130903659,
                    2130903660,
                    2130903662,
                    2130903663,
                    2130903664,
                    2130903665,
                    2130903668,
                    2130903669,
                    2130903704,
                    2130903705,
                    2130903706,
                    2130903707,
                    2130903723,
                    2130903725,
                    2130903726,
                    2130903727,
                    2130903728,
                    2130903729,
                    2130903730,
                    2130903731,
                    2130903732,
                    2130903733,
                    2130903734};
            
            public static int[] Badge = new int[] {
                    2130903093,
                    2130903103,
                    2130903105,
                    2130903365,
                    2130903469,
                    2130903496,
                    2130903722};
            
            public static int[] BottomAppBar = new int[] {
                    2130903101,
                    2130903287,
                    2130903319,
                    2130903320,
                    2130903321,
                    2130903322,
                    2130903323,
                    2130903358,
                    2130903500,
                    2130903502,
                    2130903503};
            
            public static int[] BottomNavigationView = new int[] {
                    2130903101,
                    2130903287,
                    2130903385,
                    2130903388,
                    2130903390,
                    2130903391,
                    2130903394,
                    2130903406,
                    2130903407,
                    2130903408,
                    2130903412,
                    2130903489};
            
            public static int[] BottomSheetBehavior_Layout = new int[] {
                    16843840,
                    2130903101,
                    2130903109,
                    2130903110,
                    2130903111,
                    2130903112,
                    2130903113,
                    2130903115,
                    2130903116,
                    2130903117,
                    2130903346,
                    2130903562,
                    2130903565};
            
            public static int[] ButtonBarLayout = new int[] {
                    2130903079};
            
            public static int[] CardView = new int[] {
                    16843071,
                    16843072,
                    2130903149,
                    2130903150,
                    2130903151,
                    2130903153,
                    2130903154,
                    2130903155,
                    2130903231,
                    2130903232,
                    2130903233,
                    2130903234,
                    2130903235};
            
            public static int[] Chip = new int[] {
                    16842804,
                    16842904,
                    16842923,
                    16843039,
                    16843087,
                    16843237,
                    2130903161,
                    2130903162,
                    2130903163,
                    2130903164,
                    2130903166,
                    2130903167,
                    2130903168,
                    2130903170,
                    2130903171,
                    2130903172,
                    2130903173,
                    2130903174,
                    2130903175,
                    2130903176,
                    2130903181,
                    2130903182,
                    2130903183,
                    2130903185,
                    2130903187,
                    2130903188,
                    2130903189,
                    2130903190,
                    2130903191,
                    2130903192,
                    2130903193,
                    2130903298,
                    2130903356,
                    2130903368,
                    2130903372,
                    2130903537,
                    2130903562,
                    2130903565,
                    2130903569,
                    2130903670,
                    2130903674};
            
            public static int[] ChipGroup = new int[] {
                    2130903160,
                    2130903177,
                    2130903178,
                    2130903179,
                    2130903561,
                    2130903574,
                    2130903575};
            
            public static int[] CollapsingToolbarLayout = new int[] {
                    2130903197,
                    2130903198,
                    2130903236,
                    2130903308,
                    2130903309,
                    2130903310,
                    2130903311,
                    2130903312,
                    2130903313,
                    2130903314,
                    2130903471,
                    2130903539,
                    2130903541,
                    2130903601,
                    2130903692,
                    2130903693,
                    2130903703};
            
            public static int[] CollapsingToolbarLayout_Layout = new int[] {
                    2130903419,
                    2130903420};
            
            public static int[] ColorStateListItem = new int[] {
                    16843173,
                    16843551,
                    2130903080};
            
            public static int[] CompoundButton = new int[] {
                    16843015,
                    2130903140,
                    2130903147,
                    2130903148};
            
            public static int[] CoordinatorLayout = new int[] {
                    2130903409,
                    2130903599};
            
            public static int[] CoordinatorLayout_Layout = new int[] {
                    16842931,
                    2130903416,
                    2130903417,
                    2130903418,
                    2130903421,
                    2130903422,
                    2130903423};
            
            public static int[] DrawableStates = new int[] {
                    2130903596};
            
            public static int[] DrawerArrowToggle = new int[] {
                    2130903084,
                    2130903085,
                    2130903106,
                    2130903200,
                    2130903275,
                    2130903345,
                    2130903581,
                    2130903677};
            
            public static int[] DrawerLayout = new int[] {
                    2130903287};
            
            public static int[] ExtendedFloatingActionButton = new int[] {
                    2130903287,
                    2130903315,
                    2130903356,
                    2130903569,
                    2130903572};
            
            public static int[] ExtendedFloatingActionButton_Behavior_Layout = new int[] {
                    2130903107,
                    2130903108};
            
            public static int[] FloatingActionButton = new int[] {
                    16842766,
                    2130903101,
                    2130903102,
                    2130903118,
                    2130903287,
                    2130903298,
                    2130903324,
                    2130903325,
                    2130903356,
                    2130903366,
                    2130903470,
                    2130903525,
                    2130903537,
                    2130903562,
                    2130903565,
                    2130903569,
                    2130903719};
            
            public static int[] FloatingActionButton_Behavior_Layout = new int[] {
                    2130903107};
            
            public static int[] FlowLayout = new int[] {
                    2130903402,
                    2130903429};
            
            public static int[] FontFamily = new int[] {
                    2130903335,
                    2130903336,
                    2130903337,
                    2130903338,
                    2130903339,
                    2130903340};
            
            public static int[] FontFamilyFont = new int[] {
                    16844082,
                    16844083,
                    16844095,
                    16844143,
                    16844144,
                    2130903333,
                    2130903341,
                    2130903342,
                    2130903343,
                    2130903718};
            
            public static int[] ForegroundLinearLayout = new int[] {
                    16843017,
                    16843264,
                    2130903344};
            
            public static int[] Fragment = new int[] {
                    16842755,
                    16842960,
                    16842961};
            
            public static int[] FragmentContainerView = new int[] {
                    16842755,
                    16842961};
            
            public static int[] GradientColor = new int[] {
                    16843165,
                    16843166,
                    16843169,
                    16843170,
                    16843171,
                    16843172,
                    16843265,
                    16843275,
                    16844048,
                    16844049,
                    16844050,
                    16844051};
            
            public static int[] GradientColorItem = new int[] {
                    16843173,
                    16844052};
            
            public static int[] Insets = new int[] {
                    2130903500,
                    2130903502,
                    2130903503};
            
            public static int[] ItemsViewRendererTheme = new int[] {
                    2130903199};
            
            public static int[] LinearLayoutCompat = new int[] {
                    16842927,
                    16842948,
                    16843046,
                    16843047,
                    16843048,
                    2130903267,
                    2130903269,
                    2130903472,
                    2130903568};
            
            public static int[] LinearLayoutCompat_Layout = new int[] {
                    16842931,
                    16842996,
                    16842997,
                    16843137};
            
            public static int[] ListPopupWindow = new int[] {
                    16843436,
                    16843437};
            
            public static int[] LoadingImageView = new int[] {
                    2130903186,
                    2130903376,
                    2130903377};
            
            public static int[] MaterialAlertDialog = new int[] {
                    2130903094,
                    2130903095,
                    2130903096,
                    2130903097};
            
            public static int[] MaterialAlertDialogTheme = new int[] {
                    2130903447,
                    2130903448,
                    2130903449,
                    2130903450,
                    2130903451};
            
            public static int[] MaterialAutoCompleteTextView = new int[] {
                    16843296};
            
            public static int[] MaterialButton = new int[] {
                    16842964,
                    16843191,
                    16843192,
                    16843193,
                    16843194,
                    16843237,
                    2130903101,
                    2130903102,
                    2130903244,
                    2130903287,
                    2130903367,
                    2130903369,
                    2130903370,
                    2130903371,
                    2130903373,
                    2130903374,
                    2130903537,
                    2130903562,
                    2130903565,
                    2130903602,
                    2130903603};
            
            public static int[] MaterialButtonToggleGroup = new int[] {
                    2130903159,
                    2130903561,
                    2130903575};
            
            public static int[] MaterialCalendar = new int[] {
                    16843277,
                    2130903258,
                    2130903259,
                    2130903260,
                    2130903261,
                    2130903531,
                    2130903735,
                    2130903736,
                    2130903737};
            
            public static int[] MaterialCalendarItem = new int[] {
                    16843191,
                    16843192,
                    16843193,
                    16843194,
                    2130903386,
                    2130903395,
                    2130903396,
                    2130903403,
                    2130903404,
                    2130903408};
            
            public static int[] MaterialCardView = new int[] {
                    16843237,
                    2130903152,
                    2130903161,
                    2130903163,
                    2130903537,
                    2130903562,
                    2130903565,
                    2130903595,
                    2130903602,
                    2130903603};
            
            public static int[] MaterialCheckBox = new int[] {
                    2130903147,
                    2130903720};
            
            public static int[] MaterialRadioButton = new int[] {
                    2130903147,
                    2130903720};
            
            public static int[] MaterialShape = new int[] {
                    2130903562,
                    2130903565};
            
            public static int[] MaterialTextAppearance = new int[] {
                    16844159,
                    2130903428};
            
            public static int[] MaterialTextView = new int[] {
                    16842804,
                    16844159,
                    2130903428};
            
            public static int[] MediaRouteButton = new int[] {
                    16843071,
                    16843072,
                    2130903317,
                    2130903318,
                    2130903476};
            
            public static int[] MenuGroup = new int[] {
                    16842766,
                    16842960,
                    16843156,
                    16843230,
                    16843231,
                    16843232};
            
            public static int[] MenuItem = new int[] {
                    16842754,
                    16842766,
                    16842960,
                    16843014,
                    16843156,
                    16843230,
                    16843231,
                    16843233,
                    16843234,
                    16843235,
                    16843236,
                    16843237,
                    16843375,
                    2130903053,
                    2130903071,
                    2130903073,
                    2130903081,
                    2130903224,
                    2130903373,
                    2130903374,
                    2130903497,
                    2130903567,
                    2130903709};
            
            public static int[] MenuView = new int[] {
                    16842926,
                    16843052,
                    16843053,
                    16843054,
                    16843055,
                    16843056,
                    16843057,
                    2130903524,
                    2130903604};
            
            public static int[] NavigationView = new int[] {
                    16842964,
                    16842973,
                    16843039,
                    2130903287,
                    2130903350,
                    2130903385,
                    2130903387,
                    2130903389,
                    2130903390,
                    2130903391,
                    2130903392,
                    2130903395,
                    2130903396,
                    2130903397,
                    2130903398,
                    2130903399,
                    2130903400,
                    2130903401,
                    2130903405,
                    2130903408,
                    2130903489};
            
            public static int[] PopupWindow = new int[] {
                    16843126,
                    16843465,
                    2130903498};
            
            public static int[] PopupWindowBackgroundState = new int[] {
                    2130903592};
            
            public static int[] RangeSlider = new int[] {
                    2130903721};
            
            public static int[] RecycleListView = new int[] {
                    2130903499,
                    2130903505};
            
            public static int[] RecyclerView = new int[] {
                    16842948,
                    16842987,
                    16842993,
                    2130903326,
                    2130903327,
                    2130903328,
                    2130903329,
                    2130903330,
                    2130903415,
                    2130903536,
                    2130903580,
                    2130903586};
            
            public static int[] ScrimInsetsFrameLayout = new int[] {
                    2130903381};
            
            public static int[] ScrollingViewBehavior_Layout = new int[] {
                    2130903114};
            
            public static int[] ScrollViewRendererTheme = new int[] {
                    2130903542};
            
            public static int[] SearchView = new int[] {
                    16842970,
                    16843039,
                    16843296,
                    16843364,
                    2130903187,
                    2130903223,
                    2130903262,
                    2130903347,
                    2130903375,
                    2130903414,
                    2130903528,
                    2130903529,
                    2130903543,
                    2130903544,
                    2130903605,
                    2130903613,
                    2130903724};
            
            public static int[] SfCheckBox = new int[] {
                    2130903158,
                    2130903250,
                    2130903384};
            
            public static int[] SfSegmentedControl = new int[] {
                    2130903547,
                    2130903548,
                    2130903549,
                    2130903550,
                    2130903551,
                    2130903552,
                    2130903553,
                    2130903554,
                    2130903555,
                    2130903556,
                    2130903557,
                    2130903558};
            
            public static int[] ShapeableImageView = new int[] {
                    2130903562,
                    2130903565,
                    2130903602,
                    2130903603};
            
            public static int[] ShapeAppearance = new int[] {
                    2130903239,
                    2130903240,
                    2130903241,
                    2130903242,
                    2130903243,
                    2130903245,
                    2130903246,
                    2130903247,
                    2130903248,
                    2130903249};
            
            public static int[] SignInButton = new int[] {
                    2130903144,
                    2130903218,
                    2130903538};
            
            public static int[] Slider = new int[] {
                    16842766,
                    16842788,
                    16843078,
                    16843486,
                    16843487,
                    2130903348,
                    2130903349,
                    2130903410,
                    2130903411,
                    2130903678,
                    2130903679,
                    2130903680,
                    2130903684,
                    2130903685,
                    2130903686,
                    2130903711,
                    2130903712,
                    2130903713,
                    2130903714};
            
            public static int[] Snackbar = new int[] {
                    2130903577,
                    2130903578,
                    2130903579};
            
            public static int[] SnackbarLayout = new int[] {
                    16843039,
                    2130903072,
                    2130903082,
                    2130903098,
                    2130903101,
                    2130903102,
                    2130903287,
                    2130903467};
            
            public static int[] Spinner = new int[] {
                    16842930,
                    16843126,
                    16843131,
                    16843362,
                    2130903519};
            
            public static int[] StateListDrawable = new int[] {
                    16843036,
                    16843156,
                    16843157,
                    16843158,
                    16843532,
                    16843533};
            
            public static int[] StateListDrawableItem = new int[] {
                    16843161};
            
            public static int[] SwipeRefreshLayout = new int[] {
                    2130903614};
            
            public static int[] SwitchCompat = new int[] {
                    16843044,
                    16843045,
                    16843074,
                    2130903570,
                    2130903584,
                    2130903615,
                    2130903616,
                    2130903618,
                    2130903681,
                    2130903682,
                    2130903683,
                    2130903710,
                    2130903715,
                    2130903716};
            
            public static int[] SwitchMaterial = new int[] {
                    2130903720};
            
            public static int[] TabItem = new int[] {
                    16842754,
                    16842994,
                    16843087};
            
            public static int[] TabLayout = new int[] {
                    2130903619,
                    2130903620,
                    2130903621,
                    2130903622,
                    2130903623,
                    2130903624,
                    2130903625,
                    2130903626,
                    2130903627,
                    2130903628,
                    2130903629,
                    2130903630,
                    2130903631,
                    2130903632,
                    2130903633,
                    2130903634,
                    2130903635,
                    2130903636,
                    2130903637,
                    2130903638,
                    2130903639,
                    2130903640,
                    2130903642,
                    2130903643,
                    2130903644};
            
            public static int[] TextAppearance = new int[] {
                    16842901,
                    16842902,
                    16842903,
                    16842904,
                    16842906,
                    16842907,
                    16843105,
                    16843106,
                    16843107,
                    16843108,
                    16843692,
                    16844165,
                    2130903334,
                    2130903342,
                    2130903645,
                    2130903673};
            
            public static int[] TextInputEditText = new int[] {
                    2130903671};
            
            public static int[] TextInputLayout = new int[] {
                    16842766,
                    16842906,
                    16843088,
                    2130903124,
                    2130903125,
                    2130903126,
                    2130903127,
                    2130903128,
                    2130903129,
                    2130903130,
                    2130903131,
                    2130903132,
                    2130903133,
                    2130903134,
                    2130903251,
                    2130903252,
                    2130903253,
                    2130903254,
                    2130903255,
                    2130903256,
                    2130903290,
                    2130903291,
                    2130903292,
                    2130903293,
                    2130903294,
                    2130903295,
                    2130903299,
                    2130903300,
                    2130903301,
                    2130903302,
                    2130903303,
                    2130903304,
                    2130903305,
                    2130903352,
                    2130903353,
                    2130903354,
                    2130903355,
                    2130903359,
                    2130903360,
                    2130903361,
                    2130903362,
                    2130903509,
                    2130903510,
                    2130903511,
                    2130903512,
                    2130903513,
                    2130903514,
                    2130903515,
                    2130903516,
                    2130903521,
                    2130903522,
                    2130903523,
                    2130903562,
                    2130903565,
                    2130903587,
                    2130903588,
                    2130903589,
                    2130903590,
                    2130903591,
                    2130903610,
                    2130903611,
                    2130903612};
            
            public static int[] ThemeEnforcement = new int[] {
                    16842804,
                    2130903296,
                    2130903297};
            
            public static int[] Toolbar = new int[] {
                    16842927,
                    16843072,
                    2130903141,
                    2130903195,
                    2130903196,
                    2130903225,
                    2130903226,
                    2130903227,
                    2130903228,
                    2130903229,
                    2130903230,
                    2130903445,
                    2130903446,
                    2130903468,
                    2130903489,
                    2130903492,
                    2130903493,
                    2130903519,
                    2130903606,
                    2130903607,
                    2130903608,
                    2130903692,
                    2130903694,
                    2130903695,
                    2130903696,
                    2130903697,
                    2130903698,
                    2130903699,
                    2130903700,
                    2130903701};
            
            public static int[] Tooltip = new int[] {
                    16842804,
                    16842965,
                    16842998,
                    16843071,
                    16843072,
                    16843087,
                    2130903101};
            
            public static int[] View = new int[] {
                    16842752,
                    16842970,
                    2130903501,
                    2130903504,
                    2130903675};
            
            public static int[] ViewBackgroundHelper = new int[] {
                    16842964,
                    2130903101,
                    2130903102};
            
            public static int[] ViewPager2 = new int[] {
                    16842948};
            
            public static int[] ViewStubCompat = new int[] {
                    16842960,
                    16842994,
                    16842995};
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7f110000
            public const int file_paths = 2131820544;

            // aapt resource value: 0x7f110001
            public const int image_share_filepaths = 2131820545;

            // aapt resource value: 0x7f110002
            public const int provider_paths = 2131820546;

            // aapt resource value: 0x7f110003
            public const int standalone_badge = 2131820547;

            // aapt resource value: 0x7f110004
            public const int standalone_badge_gravity_bottom_end = 2131820548;

            // aapt resource value: 0x7f110005
            public const int standalone_badge_gravity_bottom_start = 2131820549;

            // aapt resource value: 0x7f110006
            public const int standalone_badge_gravity_top_start = 2131820550;

            // aapt resource value: 0x7f110007
            public const int standalone_badge_offset = 2131820551;

            // aapt resource value: 0x7f110008
            public const int xamarin_essentials_fileprovider_file_paths = 2131820552;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
