#pragma warning disable 1591

namespace WLCP.Android
{
	public partial class Resource
	{
		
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
	}
}
#pragma warning restore 1591
