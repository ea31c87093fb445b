/*
 * Builds the shared frame for the activities that derive from it: a drawer side menu, a status
 * bar, a search field in the toolbar, and a floating mode button with three mode buttons.
 * SetContentView wraps the subclass layout inside the side-menu layout. It then sets up the list
 * adapters, the MvvmLight bindings to the side-menu, parameter-list, status and settings view
 * models, and the floating-button animators. OnResume attaches click handlers and resumes the
 * status view model; OnPause pauses it and then detaches handlers through ClearClickEvents. Work
 * that needs measured views, such as placing the floating buttons and widening the menu button's
 * touch area, waits for OnWindowFocusChanged.
 */
using Android.Animation;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Input;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using R = WLCP.Android.Resource;
using Toolbar = Android.Widget.Toolbar;
using Xamarin.Essentials;
using Android.Support.V4.Content;
using Android.Net;

namespace WLCP.Android.UI
{
    /// <summary>
    /// Subclasses call SetContentView with their own layout id; the view lookups below rely on the
    /// ids of the side-menu layout being present after that call.
    /// </summary>
    [Activity(
        Label = "SideMenuActivityBase")]
    public class SideMenuActivityBase : WlcpActivityBase
    {
        /// <summary>
        /// Adapter over SideMenuVm.SideMenuItems. SetupViewHolder fills its rows, and
        /// SideMenuitemSelectedCommandExecute indexes its DataSource by the tapped position.
        /// </summary>
        private ObservableAdapter<SideMenuItemViewModel> _sideMenuItemAdapter;
        /// <summary>
        /// Adapter over the groups and parameters of the loaded menu group. It is not attached to a
        /// list here; SetupViewHolder hands it to the inner ListView of whichever parameter row is
        /// expanded.
        /// </summary>
        private ObservableAdapter<WLCP.Common.Source.ViewModels.interfaces.IParameterTypeConverter> _paramListAdapter;
        private Toolbar _wlcpToolBar;
        private ProgressBar _sideMenuLoadingBar;
        private ListView _sideMenuItemListView;
        private DrawerLayout _drawerLayout;
        private NavigationView _sideMenuView;
        private TextView _searchResultNameTextView;
        private TextView _searchResultValueTextView;
        private TextView _searchResultIdentifierTextView;
        private LinearLayout _searchContainerLayout;
        private EditText _searchEditText;
        private ImageView _dorreviaLogo;
        private ImageButton _toolbarLogoToggle;
        private RelativeLayout _searchLayout;

        private SideMenuViewModel _sideMenuViewModel;
        private ParameterListViewModel _paramListViewModel;
        /// <summary>
        /// Static, so one status view model reference is shared by every instance of this activity
        /// type and outlives any single activity.
        /// </summary>
        private static StatusViewModel _statusVm;
        private SettingsViewModel _settingsVm;
        private ImageButton _sideMenuButton;
        private ImageButton _alarmButton;

        protected Binding ProgressBarBinding;
        private TextView _driveNameTextView;
        private LinearLayout _searchPlaceholderLayout;

        private Binding _driveNameBinding;
        private Binding _sideMenuBinding;
        private Binding _adapterBinding;
        private Binding _statusButtonBinding;
        private Binding _statusItemsBinding;
        private Binding _quickMenuButtonBinding;
        private Binding _mainMenuButtonBinding;
        private Binding _alarmLogButtonBinding;
        private Binding _helpButtonBinding;
        private Binding _disconnectButtonBinding;
        private Binding _lcpCopyButtonBinding;
        private Binding _languageBinding;
        private Binding _appSettingsButtonBinding;
        private Binding _searchTextBinding;
        private Binding _searchResultBinding;
        private Binding _searchLayoutVisibilityBinding;
        private Binding _sideMenuProgressBarBinding;
        private Binding _sideMenuProgressBarBinding2;
        private Binding _motorDirectionBinding;
        private Binding _displayWarningIconBinding;
        private Binding _displayAlarmIconBinding;
        private Binding _statusConnectionBinding;
        private Binding _waitingForSearchResultsBinding;

        /// <summary>
        /// Decides whether OnResume and OnPause resume and pause the status view model.
        /// ShowGeneralStatusBar and ShowToolBar both write it, so whichever is called last decides.
        /// </summary>
        private bool _generalStatusBarIsEnabled = true;

        public SideMenuItemViewModel SearchResult;

        /// <summary>
        /// Bindings made per parameter row in SetupViewHolder, keyed by identifier and name, so a
        /// row drawn again replaces its old binding instead of stacking another. The dictionary is
        /// detached and cleared when the item collection is replaced and again in OnDestroy.
        /// </summary>
        private IDictionary<string, Binding> _sideMenuBindings = new Dictionary<string, Binding>();

        private TextView _statusBarTextView1;
        private TextView _statusBarTextView2;
        private TextView _statusBarTextView3;
        private ImageView _motorDirectionImageView;

        // Used for increasing hit area of the menu button
        private readonly Rect _menuDelegateRect = new Rect();
        /// <summary>
        /// Replaced by a new TouchDelegate on every window focus change.
        /// </summary>
        private TouchDelegate _menuTouchDelegate;
        private TextView _titleTextView;
        private TextView _subTitleTextView;
        private ImageView _floatingBubbleImageView;
        private Binding _floatingButtonBackgroundCircleVisibilityBinding;
        private Binding _floatingBubbleVisibilityBinding;

        private Binding _floatingButtonLeftVisibilityBinding;
        private Binding _floatingButtonCenterVisibilityBinding;
        private Binding _floatingButtonRightVisibilityBinding;
        private Binding _currentModeTextBinding;
        /// <summary>
        /// Duration in milliseconds shared by the rotation, scale and move animators of the
        /// floating buttons.
        /// </summary>
        private const int AnimationDuration = 300;
        /// <summary>
        /// The static initializer reads StatusVm, so the status view model is fetched from
        /// ViewModelLocator when this type is first initialized; ViewModelLocator.Current must be
        /// available by then.
        /// </summary>
        private static readonly String DevicestatusDisconnected = StatusVm.StatusDisconnected;
        private FloatingActionButton _floatingButton;
        private ImageButton _floatingButtonTop;
        private ImageButton _floatingButtonCenter;
        private ImageButton _floatingButtonBottom;
        private RelativeLayout _floatingBubbleLayout;
        private View _floatingButtonBackgroundCircleImageView;
        /// <summary>
        /// Scale targets for the background circle: _pvhX and _pvhY grow it to full size, while
        /// _pvhX2 and _pvhY2 shrink it to the small factor. Each holds a single value, so the
        /// animators run from the view's current scale to that value.
        /// </summary>
        private readonly PropertyValuesHolder _pvhX = PropertyValuesHolder.OfFloat("ScaleX", ScaleFactor);
        private readonly PropertyValuesHolder _pvhY = PropertyValuesHolder.OfFloat("ScaleY", ScaleFactor);
        private readonly PropertyValuesHolder _pvhX2 = PropertyValuesHolder.OfFloat("ScaleX", FloatingBtnSmallScaleFactor);
        private readonly PropertyValuesHolder _pvhY2 = PropertyValuesHolder.OfFloat("ScaleY", FloatingBtnSmallScaleFactor);
        private const float ScaleFactor = 1.0f;
        /// <summary>
        /// Collapsed scale of the background circle. InitializeFloatingButtonPositions sets it
        /// directly, so the circle starts collapsed and the out animator ends on the same scale.
        /// </summary>
        private const float FloatingBtnSmallScaleFactor = 0.14285715f;
        private ObjectAnimator _scaleFloatingBtnBgInAnimator;
        private ObjectAnimator _scaleFloatingBtnBgOutAnimator;

        /// <summary>
        /// Read through ViewModelLocator on every access instead of being cached like the other
        /// view model properties.
        /// </summary>
        private static DeviceConnectionViewModel ConnectionVm { get { return ViewModelLocator.Current.DeviceConnection; } }
        /// <summary>
        /// The view properties share one pattern: the first lookup is cached in the backing field,
        /// and a lookup that returned null is tried again on the next access. Views are found only
        /// after SetContentView has installed the side-menu layout.
        /// </summary>
        private Toolbar WlcpToolBar { get { return _wlcpToolBar ?? (_wlcpToolBar = FindViewById<Toolbar>(R.Id.toolbar)); } }
        public ProgressBar SideMenuLoadingBar { get { return _sideMenuLoadingBar ?? (_sideMenuLoadingBar = FindViewById<ProgressBar>(R.Id.sideMenuLoadingBar)); } }
        public ListView SideMenuItemListView { get { return _sideMenuItemListView ?? (_sideMenuItemListView = FindViewById<ListView>(R.Id.sideMenuListView)); } }
        private DrawerLayout SideMenuLayout { get { return _drawerLayout ?? (_drawerLayout = FindViewById<DrawerLayout>(R.Id.drawer_layout)); } }
        private NavigationView SideMenuView { get { return _sideMenuView ?? (_sideMenuView = FindViewById<NavigationView>(R.Id.sideMenuContainer)); } }
        public TextView SearchResultNameTextView { get { return _searchResultNameTextView ?? (_searchResultNameTextView = FindViewById<TextView>(R.Id.searchResultName)); } }
        public TextView SearchResultValueTextView { get { return _searchResultValueTextView ?? (_searchResultValueTextView = FindViewById<TextView>(R.Id.searchResultValue)); } }
        public TextView SearchResultIdentifierTextView { get { return _searchResultIdentifierTextView ?? (_searchResultIdentifierTextView = FindViewById<TextView>(R.Id.searchResultNumber)); } }
        public LinearLayout SearchContainerLayout { get { return _searchContainerLayout ?? (_searchContainerLayout = FindViewById<LinearLayout>(R.Id.searchContainer)); } }
        public EditText SearchEditText { get { return _searchEditText ?? (_searchEditText = FindViewById<EditText>(R.Id.searchEditText)); } }
        public ImageView DorreviaLogo { get { return _dorreviaLogo ?? (_dorreviaLogo = FindViewById<ImageView>(R.Id.dorreviaLogo)); } }
        public ImageButton ToolbarLogoToggle { get { return _toolbarLogoToggle ?? (_toolbarLogoToggle = FindViewById<ImageButton>(R.Id.toolbarLangaugeLayout)); } }
        public RelativeLayout SearchLayout { get { return _searchLayout ?? (_searchLayout = FindViewById<RelativeLayout>(R.Id.searchLayout)); } }
        /// <summary>
        /// Not cached: each access calls FindViewById again, so the handler added in
        /// RegisterClickEvents and removed in ClearClickEvents goes to whatever view the id
        /// resolves to at that moment.
        /// </summary>
        public RelativeLayout SearchResultLayout { get { return FindViewById<RelativeLayout>(R.Id.menu_item_layout); } }

        /// <summary>
        /// Each view model is taken from ViewModelLocator on first use and then held for the
        /// lifetime of this activity.
        /// </summary>
        private SideMenuViewModel SideMenuVm { get { return _sideMenuViewModel ?? (_sideMenuViewModel = ViewModelLocator.Current.SideMenu); } }
        private ParameterListViewModel ParamListVm { get { return _paramListViewModel ?? (_paramListViewModel = ViewModelLocator.Current.Param1List); } }
        private static StatusViewModel StatusVm { get { return _statusVm ?? (_statusVm = ViewModelLocator.Current.Status); } }
        private SettingsViewModel SettingsVm { get { return _settingsVm ?? (_settingsVm = ViewModelLocator.Current.SettingsVm); } }

        protected ImageButton SideMenuButton { get { return _sideMenuButton ?? (_sideMenuButton = FindViewById<ImageButton>(R.Id.sideMenuButton)); } }
        public ImageButton AlarmButton { get { return _alarmButton ?? (_alarmButton = FindViewById<ImageButton>(R.Id.alarmButton)); } }
        /// <summary>
        /// Not cached; looked up on each access.
        /// </summary>
        protected ProgressBar LoadingBar { get { return FindViewById<ProgressBar>(R.Id.loadingBar); } }
        protected TextView DriveNameTextView { get { return _driveNameTextView ?? (_driveNameTextView = FindViewById<TextView>(R.Id.status_bar_name)); } }
        public LinearLayout SearchPlaceholderLayout { get { return _searchPlaceholderLayout ?? (_searchPlaceholderLayout = FindViewById<LinearLayout>(R.Id.menu_search_placeholder_layout)); } }

        /// <summary>
        /// Wraps the subclass layout in the side-menu frame. The subclass layout is inflated into
        /// the viewContainer FrameLayout of SideMenuLayout, and the whole frame becomes the content
        /// view, so the subclass views, the drawer, the toolbar and the status bar live in one
        /// hierarchy. The setup calls below look views up by id and must run after the second
        /// base.SetContentView.
        /// </summary>
        public override void SetContentView(int layoutResId)
        {
            base.SetContentView(layoutResId);
            View view = LayoutInflater.Inflate(R.Layout.SideMenuLayout, null);
            FrameLayout framelayout = view.FindViewById<FrameLayout>(R.Id.viewContainer);
            LayoutInflater.Inflate(layoutResId, framelayout);
            base.SetContentView(view);
            // Copies the access-point connection flag into the side-menu view model before the
            // item list and bindings are built.
            SideMenuVm.isConnectedToAccessPoint = ConnectionVm.isConnectedToAccessPoint;
            SetupSideMenuItemList();
            SetupBindings();
            SetupSideMenuButtons();
            SetupFloatingButton();
            SearchEditText.Hint = Common.Resources.AppResources.SideMenu_Search_Hint;
            AlarmButton.SetCommand("Click", StatusVm.NavigateAlarmListCommand);
            // The screen starts with the drawer shut if the drawer reports open at this point.
            if (SideMenuLayout.IsDrawerOpen(SideMenuView))
            {
                SideMenuLayout.CloseDrawer(SideMenuView);
            }

            // Lets the window paint the system bar backgrounds and drops the translucent status
            // flag, so the colour set below is shown; that colour is applied only on API level 23
            // and later.
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, R.Color.rowHeadingLightBlue)));
            }
            // Slide animation for entering this screen; OnBackPressed uses the same pair after the
            // default back.
            OverridePendingTransition(R.Animation.slide_in_left, R.Animation.slide_out_right);
        }

        /// <summary>
        /// An async void lifecycle override: base.OnResume runs first, then the status texts and
        /// list position are restored before handlers are attached. A handler added in
        /// RegisterClickEvents but not removed in ClearClickEvents is added again on the next
        /// resume, and then runs once per resume.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            UpdateStatusBar();
            // Scrolls the menu list back to the index the view model remembers.
            SideMenuItemListView.SetSelection(SideMenuVm.SelectedItemIndex);
            RegisterClickEvents();
            // When the general status bar was switched off through ShowGeneralStatusBar or
            // ShowToolBar, the status view model is left paused.
            if (_generalStatusBarIsEnabled)
            {
                await StatusVm.ResumeAsync();
            }
        }

        /// <summary>
        /// The pause is awaited before ClearClickEvents, so handlers stay attached until PauseAsync
        /// finishes, and taps in that window still reach them.
        /// </summary>
        protected override async void OnPause()
        {
            base.OnPause();
            if (_generalStatusBarIsEnabled)
            {
                await StatusVm.PauseAsync();
            }
            ClearClickEvents();
        }

        /// <summary>
        /// Detaching each per-row binding in _sideMenuBindings stops its WhenSourceChanges callback
        /// from writing into row views after the activity is gone; the dictionary is then emptied.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _adapterBinding = null;
            _statusButtonBinding = null;
            _statusItemsBinding = null;
            _quickMenuButtonBinding = null;
            _mainMenuButtonBinding = null;
            _alarmLogButtonBinding = null;
            _helpButtonBinding = null;
            _appSettingsButtonBinding = null;
            _searchTextBinding = null;
            _searchResultBinding = null;
            _searchLayoutVisibilityBinding = null;
            _sideMenuProgressBarBinding = null;
            _sideMenuProgressBarBinding2 = null;
            _motorDirectionBinding = null;
            _displayWarningIconBinding = null;
            _displayAlarmIconBinding = null;
            _statusConnectionBinding = null;
            _searchLayoutVisibilityBinding = null;
            foreach (var binding in _sideMenuBindings)
            {
                binding.Value.Detach();
            }
            _sideMenuBindings.Clear();
        }

        /// <summary>
        /// Runs once layout has happened, when view sizes and positions are known; both helpers
        /// read them. It runs on every focus gain and loss, so the floating buttons are placed
        /// again and the touch delegate is rebuilt each time.
        /// </summary>
        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            InitializeFloatingButtonPositions();
            IncreaseMenuButtonsHitArea();
        }

        private void SetupSideMenuItemList()
        {
            // Each menu row is inflated from SideMenuItemLayout and filled by SetupViewHolder.
            var sideMenuItemTemplate = new GenericUpdateTemplate<SideMenuItemViewModel>(SetupViewHolder, R.Layout.SideMenuItemLayout, this);
            // GetAdapter builds an ObservableAdapter over the item collection, so changes to that
            // collection reach the ListView.
            _sideMenuItemAdapter = SideMenuVm.SideMenuItems.GetAdapter(sideMenuItemTemplate.UpdateTemplate);
            SideMenuItemListView.Adapter = _sideMenuItemAdapter;

            // Lines of the expanded parameter list use SideMenuParameterItemLayout and are filled
            // by SetupViewHolder1.
            var paramListTemplate = new GenericUpdateTemplate<WLCP.Common.Source.ViewModels.interfaces.IParameterTypeConverter>(SetupViewHolder1, R.Layout.SideMenuParameterItemLayout, this);
            _paramListAdapter = ParamListVm.GroupsAndParameters.GetAdapter(paramListTemplate.UpdateTemplate);
        }

        private void SetupBindings()
        {
            // The device name flows one way from the status view model into the status bar label.
            _driveNameBinding = this.SetBinding(() => StatusVm.DeviceName, () => DriveNameTextView.Text, BindingMode.OneWay);

            // Only closing is driven from the view model: when IsSideMenuOpen turns false the
            // drawer is shut, and a true value opens nothing here.
            _sideMenuBinding = this.SetBinding(() => SideMenuVm.IsSideMenuOpen)
                    .WhenSourceChanges(() =>
                    {
                        if (!SideMenuVm.IsSideMenuOpen)
                        {
                            CloseDrawerIfOpen();
                        }
                    });

            // A language change reapplies the localized toggle labels and refreshes the menu
            // items.
            _languageBinding = this.SetBinding(() => SettingsVm.CurrentLanguage)
                .WhenSourceChanges(() => UpdateSideMenuButtonLabels());
            // When the item collection instance is replaced, the old per-row bindings are detached
            // and cleared before the adapter redraws. SetupViewHolder then builds fresh bindings
            // for the new rows, and no callbacks remain on the old items.
            _adapterBinding = this.SetBinding(() => SideMenuVm.SideMenuItems)
                    .WhenSourceChanges(() =>
                    {
                        foreach (var binding in _sideMenuBindings)
                        {
                            binding.Value.Detach();
                        }
                        _sideMenuBindings.Clear();
                        _sideMenuItemAdapter.NotifyDataSetChanged();
                    });

            // A new Parameters collection refreshes the three status fields.
            _statusItemsBinding = this.SetBinding(() => StatusVm.Parameters).WhenSourceChanges(UpdateStatusBar);
            // IsSearchOpen shows or hides the search result panel.
            _searchLayoutVisibilityBinding = this.SetBinding(() => SideMenuVm.IsSearchOpen, () => SearchLayout.Visibility).ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            // If the view model already has search open at setup time, the toolbar switches
            // straight to the search field.
            if (SideMenuVm.IsSearchOpen)
            {
                SetSearchLayout();
            }

            // Two-way: typing updates SideMenuVm.SearchText, and text cleared from code, as in
            // ToggleMenuLogoCommandExecute, is pushed back to the view model as well.
            _searchTextBinding = this.SetBinding(() => SearchEditText.Text, () => SideMenuVm.SearchText, BindingMode.TwoWay);
            // A null result blanks all three result labels instead of leaving the previous match
            // on screen.
            _searchResultBinding = this.SetBinding(() => SideMenuVm.SearchParameterResult)
                    .WhenSourceChanges(() =>
                    {
                        SearchResultIdentifierTextView.Text = SideMenuVm.SearchParameterResult != null ? SideMenuVm.SearchParameterResult.Identifier : "";
                        SearchResultNameTextView.Text = SideMenuVm.SearchParameterResult != null ? SideMenuVm.SearchParameterResult.Name : "";
                        SearchResultValueTextView.Text = SideMenuVm.SearchParameterResult != null ? SideMenuVm.SearchParameterResult.Value : "";
                    });

            // Placeholder rule: hidden while a search runs, and shown again when the search ends
            // without a result. When a search ends with a result, neither branch runs and the
            // visibility stays as it was. Example: waiting turns true, so the placeholder is Gone;
            // a result arrives and waiting turns false with a non-null result, so it stays Gone.
            _waitingForSearchResultsBinding = this.SetBinding(() => SideMenuVm.IsWaitingForSearchResults)
                    .WhenSourceChanges(() =>
                    {
                        if (SideMenuVm.IsWaitingForSearchResults)
                        {
                            SearchPlaceholderLayout.Visibility = ViewStates.Gone;
                        }
                        else if (!SideMenuVm.IsWaitingForSearchResults && SideMenuVm.SearchParameterResult == null)
                        {
                            SearchPlaceholderLayout.Visibility = ViewStates.Visible;
                        }
                    });
            // Two bindings drive one progress bar, one per view model, so whichever IsThinking
            // flag changed last sets its visibility.
            _sideMenuProgressBarBinding = this.SetBinding(() => SideMenuVm.IsThinking, () => SideMenuLoadingBar.Visibility).ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);
            _sideMenuProgressBarBinding2 = this.SetBinding(() => ParamListVm.IsThinking, () => SideMenuLoadingBar.Visibility).ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);
            // Swaps the direction arrow image whenever the clockwise flag changes.
            _motorDirectionBinding = this.SetBinding(() => StatusVm.IsMotorClockWise)
                .WhenSourceChanges(() => MotorDirectionImageView.SetImageResource(StatusVm.IsMotorClockWise ? R.Drawable.arrow_clockwise : R.Drawable.arrow_counter_clockwise));

            // Each flag triggers its own icon method, and both methods read both flags, so a
            // change to either flag arrives at the same icon.
            _displayAlarmIconBinding = this.SetBinding(() => StatusVm.IsAlarmActive).WhenSourceChanges(SetAlarmButtonIcon);
            _displayWarningIconBinding = this.SetBinding(() => StatusVm.IsWarningActive).WhenSourceChanges(SetWarningButtonIcon);
            // Only the disconnected status is written into all three status fields. Other statuses
            // leave the fields to UpdateStatusBar, which refills them when Parameters changes.
            _statusConnectionBinding = this.SetBinding(() => StatusVm.ConnectionStatus).WhenSourceChanges(() =>
            {
                if (StatusVm.ConnectionStatus != DevicestatusDisconnected) return;
                StatusBarTextView1.Text = StatusVm.ConnectionStatus;
                StatusBarTextView2.Text = StatusVm.ConnectionStatus;
                StatusBarTextView3.Text = StatusVm.ConnectionStatus;
            });
        }

        /// <summary>
        /// Back first closes an open drawer and stops there. On StatusActivity, AlarmLogActivity
        /// and HandOnModeActivity it then does nothing more. The check compares the exact runtime
        /// type, so a subclass of those activities falls through to the default back behaviour.
        /// </summary>
        public override void OnBackPressed()
        {
            if (CloseDrawerIfOpen())
                return;
            if (GetType() == typeof(StatusActivity) || GetType() == typeof(AlarmLogActivity) || GetType() == typeof(HandOnModeActivity))
                return;

            // Default back, followed by the same slide animation that SetContentView sets when a
            // screen opens.
            base.OnBackPressed();
            OverridePendingTransition(R.Animation.slide_in_left, R.Animation.slide_out_right);
        }

        private TextView StatusBarTextView1 { get { return _statusBarTextView1 ?? (_statusBarTextView1 = FindViewById<TextView>(R.Id.sideMenusStatusValue1)); } }
        private TextView StatusBarTextView2 { get { return _statusBarTextView2 ?? (_statusBarTextView2 = FindViewById<TextView>(R.Id.sideMenusStatusValue2)); } }
        private TextView StatusBarTextView3 { get { return _statusBarTextView3 ?? (_statusBarTextView3 = FindViewById<TextView>(R.Id.sideMenusStatusValue3)); } }
        private ImageView MotorDirectionImageView { get { return _motorDirectionImageView ?? (_motorDirectionImageView = FindViewById<ImageView>(R.Id.currentDirection)); } }

        /// <summary>
        /// Fills the three status fields. The first two show the values of Parameters[0] and
        /// Parameters[1]. The third shows the active and edit setups rather than Parameters[2], but
        /// only when at least three parameters exist. Example: three parameters with ActiveSetup 1
        /// and EditSetup 2 give the third field "1 (2)". A null or empty list returns at once and
        /// the fields keep their previous text; a null entry gives a null text.
        /// </summary>
        private void UpdateStatusBar()
        {
            if (StatusVm.Parameters == null || StatusVm.Parameters.Count == 0)
                return;

            var numberOfStatusParameters = StatusVm.Parameters.Count;
            if (numberOfStatusParameters > 0)
                StatusBarTextView1.Text = StatusVm.Parameters[0]?.Value;
            if (numberOfStatusParameters > 1)
                StatusBarTextView2.Text = StatusVm.Parameters[1]?.Value;
            if (numberOfStatusParameters > 2)
                StatusBarTextView3.Text = $"{StatusVm.ActiveSetup} ({StatusVm.EditSetup})";
        }

        /// <summary>
        /// Shows or hides the status card and sets whether the status view model is resumed and
        /// paused. A subclass must call it before OnResume for that resume to be affected.
        /// </summary>
        protected void ShowGeneralStatusBar(bool visible)
        {
            FindViewById<CardView>(R.Id.sideMenuStatusCardView).Visibility = BooleanToVisibilityConverter.Convert(visible);
            _generalStatusBarIsEnabled = visible;
        }

        /// <summary>
        /// Besides the toolbar, this writes the same flag as ShowGeneralStatusBar, so hiding the
        /// toolbar also stops the status view model from being resumed.
        /// </summary>
        public void ShowToolBar(bool visible)
        {
            WlcpToolBar.Visibility = BooleanToVisibilityConverter.Convert(visible);
            _generalStatusBarIsEnabled = visible;
        }

        /// <summary>
        /// Returns true only when it actually closed the drawer, which lets OnBackPressed consume
        /// the key. It reads the backing field rather than SideMenuLayout, so it returns false
        /// until SetContentView has looked the drawer up.
        /// </summary>
        protected bool CloseDrawerIfOpen()
        {
            if (_drawerLayout == null)
                return false;
            if (_drawerLayout.IsDrawerOpen(SideMenuView))
            {
                _drawerLayout.CloseDrawer(SideMenuView);
                return true;
            }
            return false;
        }

        /// <summary>
        /// These toggles and the radio group are looked up on every access rather than cached.
        /// </summary>
        public RadioGroup SidemenuRadioGroup { get { return FindViewById<RadioGroup>(R.Id.sidemenu_radio_group); } }
        public ToggleButton StatusButton { get { return FindViewById<ToggleButton>(R.Id.side_menu_status_toggle); } }
        public ToggleButton MainMenuButton { get { return FindViewById<ToggleButton>(R.Id.side_menu_main_menu_toggle); } }
        public ToggleButton QuickMenuButton { get { return FindViewById<ToggleButton>(R.Id.side_menu_quick_menu_toggle); } }
        public ToggleButton AlarmLogButton { get { return FindViewById<ToggleButton>(R.Id.side_menu_alarm_log_toggle); } }
        public ToggleButton DisconnectButton { get { return FindViewById<ToggleButton>(R.Id.side_menu_disconnect_toggle); } }
        public ToggleButton LcpCopyButton { get { return FindViewById<ToggleButton>(R.Id.side_menu_lcp_copy_toggle); } }
        public ToggleButton AppSettingsButton { get { return FindViewById<ToggleButton>(R.Id.side_menu_app_settings_toggle); } }

        /// <summary>
        /// TextOn and TextOff get the same string, so a toggle's label does not change with its
        /// checked state. The bindings that follow push the view model's selection flags into
        /// Checked, one way.
        /// </summary>
        private void SetupSideMenuButtons()
        {
            StatusButton.TextOn = StatusButton.TextOff = Common.Resources.AppResources.General_Status;
            QuickMenuButton.TextOn = QuickMenuButton.TextOff = Common.Resources.AppResources.SideMenu_QuickMenu;
            MainMenuButton.TextOn = MainMenuButton.TextOff = Common.Resources.AppResources.SideMenu_MainMenu;
            AlarmLogButton.TextOn = AlarmLogButton.TextOff = Common.Resources.AppResources.SideMenu_AlarmLog;
            LcpCopyButton.TextOn = LcpCopyButton.TextOff = Common.Resources.AppResources.LCPCopyTitle;
            AppSettingsButton.TextOn = AppSettingsButton.TextOff = Common.Resources.AppResources.SideMenu_AppSettings;
            DisconnectButton.TextOn = DisconnectButton.TextOff = Common.Resources.AppResources.General_Disconnect;

            _statusButtonBinding = this.SetBinding(() => SideMenuVm.IsStatusMenuSelected, () => StatusButton.Checked);
            _mainMenuButtonBinding = this.SetBinding(() => SideMenuVm.IsMainMenuSelected, () => MainMenuButton.Checked);
            _quickMenuButtonBinding = this.SetBinding(() => SideMenuVm.IsQuickMenuSelected, () => QuickMenuButton.Checked);
            _appSettingsButtonBinding = this.SetBinding(() => SideMenuVm.IsAppSettingsSelected, () => AppSettingsButton.Checked);
            _alarmLogButtonBinding = this.SetBinding(() => SideMenuVm.IsAlarmMenuSelected, () => AlarmLogButton.Checked);
            _disconnectButtonBinding = this.SetBinding(() => SideMenuVm.IsDisconnectButtonSelected, () => DisconnectButton.Checked);
            _lcpCopyButtonBinding = this.SetBinding(() => SideMenuVm.IsLcpCopyMenuSelected, () => LcpCopyButton.Checked);
            // Applies the list visibility once from the initial checked states. Later changes
            // arrive through the CheckedChange handlers attached in RegisterClickEvents.
            SetSideMenuListViewVisibility(null, null);
        }

        /// <summary>
        /// Same labels as SetupSideMenuButtons, read again from AppResources after a language
        /// change.
        /// </summary>
        private void UpdateSideMenuButtonLabels()
        {
            StatusButton.TextOn = StatusButton.TextOff = Common.Resources.AppResources.General_Status;
            QuickMenuButton.TextOn = QuickMenuButton.TextOff = Common.Resources.AppResources.SideMenu_QuickMenu;
            MainMenuButton.TextOn = MainMenuButton.TextOff = Common.Resources.AppResources.SideMenu_MainMenu;
            AlarmLogButton.TextOn = AlarmLogButton.TextOff = Common.Resources.AppResources.SideMenu_AlarmLog;
            LcpCopyButton.TextOn = LcpCopyButton.TextOff = Common.Resources.AppResources.LCPCopyTitle;
            AppSettingsButton.TextOn = AppSettingsButton.TextOff = Common.Resources.AppResources.SideMenu_AppSettings;
            DisconnectButton.TextOn = DisconnectButton.TextOff = Common.Resources.AppResources.General_Disconnect;
            // The task is not awaited, so the labels are already set before the item refresh
            // finishes.
            SideMenuVm.UpdateSubMenuItemsAsync(); //To Refresh the mainMainItems in the side menu
        }

        /// <summary>
        /// Has an event-handler signature so it can be attached to CheckedChange; both arguments
        /// are ignored, which lets SetupSideMenuButtons call it with nulls. The list is shown when
        /// any toggle is checked and removed from layout (Gone) when none is.
        /// </summary>
        private void SetSideMenuListViewVisibility(object obj, EventArgs e)
        {
            if (StatusButton.Checked || AlarmLogButton.Checked || QuickMenuButton.Checked || MainMenuButton.Checked || AppSettingsButton.Checked || LcpCopyButton.Checked || DisconnectButton.Checked)
            {
                SideMenuItemListView.Visibility = ViewStates.Visible;
            }
            else
            {
                SideMenuItemListView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Widens the menu button's touch area through its parent's TouchDelegate. The button's
        /// bounds, in parent coordinates, grow by 40 dp up, right and down and by 20 dp to the
        /// left. Example: bounds 10,10,58,58 with 40 dp = 80 px and 20 dp = 40 px give left -30,
        /// top -70, right 138, bottom 138. It needs a finished layout, which is why it is called
        /// from OnWindowFocusChanged.
        /// </summary>
        private void IncreaseMenuButtonsHitArea()
        {
            _menuDelegateRect.Left = SideMenuButton.Left;
            _menuDelegateRect.Right = SideMenuButton.Right;
            _menuDelegateRect.Top = SideMenuButton.Top;
            _menuDelegateRect.Bottom = SideMenuButton.Bottom;
            _menuDelegateRect.Top -= DimensionConverter.DpToPixel(40, this);
            _menuDelegateRect.Right += DimensionConverter.DpToPixel(40, this);
            _menuDelegateRect.Bottom += DimensionConverter.DpToPixel(40, this);
            _menuDelegateRect.Left -= DimensionConverter.DpToPixel(20, this);
            // A parent holds one TouchDelegate, so this replaces any delegate already set on it.
            _menuTouchDelegate = new TouchDelegate(_menuDelegateRect, SideMenuButton);
            ((View)SideMenuButton.Parent).TouchDelegate = _menuTouchDelegate;
        }

        /// <summary>
        /// Icon rules across both flags: alarm and warning give triangle_warning, alarm alone gives
        /// exclamation_mark, warning alone gives warning, and neither hides the button. The
        /// hand-off to SetWarningButtonIcon happens only when the alarm flag is false, and that
        /// method calls back only when the alarm flag is true, so the two do not loop while the
        /// flags stay unchanged.
        /// </summary>
        private void SetAlarmButtonIcon()
        {
            if (StatusVm.IsAlarmActive)
            {
                AlarmButton.SetImageResource(StatusVm.IsWarningActive ? R.Drawable.triangle_warning : R.Drawable.exclamation_mark);
                ShowAlarmButton(true);
            }
            else if (StatusVm.IsWarningActive)
            {
                SetWarningButtonIcon();
            }
            else
            {
                ShowAlarmButton(false);
            }
        }

        /// <summary>
        /// Mirror of SetAlarmButtonIcon. With both flags set, the button is shown first and then
        /// given triangle_warning, the same result the alarm method gives.
        /// </summary>
        private void SetWarningButtonIcon()
        {
            if (StatusVm.IsWarningActive)
            {
                ShowAlarmButton(true);
                AlarmButton.SetImageResource(StatusVm.IsAlarmActive ? R.Drawable.triangle_warning : R.Drawable.warning);
            }
            else if (StatusVm.IsAlarmActive)
            {
                SetAlarmButtonIcon();
            }
            else { ShowAlarmButton(false); }
        }

        /// <summary>
        /// Invisible rather than Gone, so the hidden button keeps its space in its layout and the
        /// views around it do not shift.
        /// </summary>
        protected void ShowAlarmButton(bool showAlarmButton)
        {
            AlarmButton.Visibility = showAlarmButton ? ViewStates.Visible : ViewStates.Invisible;
        }

        protected TextView TitleTextView { get { return _titleTextView ?? (_titleTextView = FindViewById<TextView>(R.Id.navigation_title)); } }
        /// <summary>
        /// Fills the cached field itself when empty, the same lookup TitleTextView makes, then sets
        /// the text.
        /// </summary>
        protected void SetTitle(string title)
        {
            if (_titleTextView == null)
                _titleTextView = FindViewById<TextView>(R.Id.navigation_title);
            _titleTextView.Text = title;
        }

        protected TextView SubTitleTextView { get { return _subTitleTextView ?? (_subTitleTextView = FindViewById<TextView>(R.Id.navigation_subtitle)); } }
        /// <summary>
        /// Also makes the subtitle visible each time a text is set; nothing here hides it again.
        /// </summary>
        protected void SetSubTitle(string title)
        {
            if (_subTitleTextView == null)
                _subTitleTextView = FindViewById<TextView>(R.Id.navigation_subtitle);
            _subTitleTextView.Text = title;
            _subTitleTextView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Fills one side-menu row. Parameter rows (SidemenuParameters or StatusParameters) get an
        /// arrow and an inner parameter list whose state follows a binding on
        /// ParamListVm.GroupsAndParameters. Other rows hide the arrow and get a fixed 60 dp height.
        /// </summary>
        public void SetupViewHolder(SideMenuItemViewModel item, GenericUpdateTemplate<SideMenuItemViewModel>.ViewHolder holder)
        {
            // Rows are recycled, so a row hidden for a missing identifier is shown again when it is
            // reused for an item that has one.
            if (!string.IsNullOrEmpty(item.Identifier))
            {
                holder.Identifier.Text = item.Identifier;
                holder.Identifier.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.Identifier.Visibility = ViewStates.Gone;
            }
            holder.Name.Text = item.Name;
            // Height unit in pixels: each inner parameter line, and each plain row, is 60 dp.
            var sizePixel = DimensionConverter.DpToPixel(60, this);
            if (item.Type == SideMenuItemViewModel.ItemType.SidemenuParameters || item.Type == SideMenuItemViewModel.ItemType.StatusParameters)
            {
                holder.Image.Visibility = ViewStates.Visible;
                // Key built from identifier and name, for example identifier "12" and name "Speed"
                // give "12_Speed", and an empty identifier gives "_Speed". Two items with the same
                // identifier and name share a key, so drawing one replaces the other's binding.
                var key = $"{item.Identifier}_{item.Name}";
                // A row drawn again for the same key drops its earlier binding first, so only one
                // callback per key writes into row views.
                if (_sideMenuBindings.ContainsKey(key))
                {
                    _sideMenuBindings[key].Detach();
                    _sideMenuBindings.Remove(key);
                }

                _sideMenuBindings.Add(key,
                    this.SetBinding(() => ParamListVm.GroupsAndParameters)
                        .WhenSourceChanges(() =>
                        {
                            // Expanded row: the arrow points down, the parameter adapter is
                            // attached, and the inner list height is set to fit every entry,
                            // because it sits inside another list. Example: 5 entries at 60 dp,
                            // with 60 dp = 180 px, give 900 px.
                            if (item.IsSelected)
                            {
                                holder.Image.SetImageResource(R.Drawable.bullet_arrow_red_down);
                                holder.ListView.Visibility = ViewStates.Visible;
                                holder.ListView.Adapter = _paramListAdapter;
                                // This runs when the binding is made and on every change of the
                                // list, so the handler is removed first to be held only once.
                                holder.ListView.ItemClick -= ParameterSelectedCommandExecute;
                                holder.ListView.ItemClick += ParameterSelectedCommandExecute;
                                holder.ListView.LayoutParameters.Height = _paramListAdapter.Count * sizePixel;
                                // A SelectedItemIndex of -1 means no parameter is selected, so
                                // nothing is checked.
                                if (ParamListVm.SelectedItemIndex > -1)
                                {
                                    holder.ListView.SetItemChecked(ParamListVm.SelectedItemIndex, true);
                                }
                                // Keeps focus off the inner list so it does not take focus from
                                // the outer menu list.
                                holder.ListView.Focusable = false;
                            }
                            else
                            {
                                // Collapsed row: the arrow points left and the adapter is removed,
                                // so the hidden inner list holds no parameter rows.
                                holder.Image.SetImageResource(R.Drawable.bullet_arrow_red_left);
                                holder.ListView.Adapter = null;
                                // A collapsed row holds no subscription.
                                holder.ListView.ItemClick -= ParameterSelectedCommandExecute;
                                holder.ListView.Visibility = ViewStates.Gone;
                            }
                        }));
            }
            else
            {
                // Plain rows hide the arrow and fix the whole row at 60 dp; parameter rows leave
                // the row height to the layout.
                holder.Image.Visibility = ViewStates.Gone;
                holder.ItemLayout.LayoutParameters.Height = sizePixel;
            }
        }

        /// <summary>
        /// Fills one line of the parameter list from either the group or the parameter that the
        /// converter wraps; IsGroup picks which accessor is read.
        /// </summary>
        public void SetupViewHolder1(WLCP.Common.Source.ViewModels.interfaces.IParameterTypeConverter item, GenericUpdateTemplate<WLCP.Common.Source.ViewModels.interfaces.IParameterTypeConverter>.ViewHolder holder)
        {
            if (item.IsGroup)
            {
                holder.Identifier.Text = item.GetParameterGroupViewModel().Identifier;
                holder.Name.Text = item.GetParameterGroupViewModel().Name;
            }
            else
            {
                holder.Identifier.Text = item.GetParameterViewModel().Identifier;
                holder.Name.Text = item.GetParameterViewModel().Name;
            }
        }

        /// <summary>
        /// Looks up the platform's status_bar_height dimension by name. Returns 0 when the resource
        /// is not found, otherwise its size in pixels.
        /// </summary>
        public int GetStatusBarHeight()
        {
            var result = 0;
            var resourceId = Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }

        public FloatingActionButton FloatingButton { get { return _floatingButton ?? (_floatingButton = FindViewById<FloatingActionButton>(R.Id.floatingButton)); } }
        public ImageButton FloatingButtonTop { get { return _floatingButtonTop ?? (_floatingButtonTop = FindViewById<ImageButton>(R.Id.floatingButtonTop)); } }
        public ImageButton FloatingButtonCenter { get { return _floatingButtonCenter ?? (_floatingButtonCenter = FindViewById<ImageButton>(R.Id.floatingButtonCenter)); } }
        public ImageButton FloatingButtonBottom { get { return _floatingButtonBottom ?? (_floatingButtonBottom = FindViewById<ImageButton>(R.Id.floatingButtonBottom)); } }
        /// <summary>
        /// Assigned in SetupFloatingButton and null before that; the mode-text binding writes into
        /// it.
        /// </summary>
        public TextView FloatingBubbleTextView { get; private set; }
        public RelativeLayout FloatingBubbleLayout { get { return _floatingBubbleLayout ?? (_floatingBubbleLayout = FindViewById<RelativeLayout>(R.Id.floatingBubble)); } }
        public View FloatingButtonBackgroundCircleImageView { get { return _floatingButtonBackgroundCircleImageView ?? (_floatingButtonBackgroundCircleImageView = FindViewById<View>(R.Id.floatingButtonBackground)); } }

        /// <summary>
        /// The bubble text view is assigned before the bindings are made, because the mode binding
        /// writes into it. The animators are built after the bindings, on the background circle
        /// view.
        /// </summary>
        private void SetupFloatingButton()
        {
            FloatingBubbleTextView = FindViewById<TextView>(R.Id.floatingBubbleText);
            _floatingBubbleImageView = FindViewById<ImageView>(R.Id.floatingBubbleView);
            _floatingBubbleImageView.SetImageResource(R.Drawable.delay_circle);

            SetFloatingButtonBindings();
            InitializeFloatingButtonBackgroundAnimators();
        }

        /// <summary>
        /// Centres the floating button under the bubble, stacks the three mode buttons on it, and
        /// centres the collapsed background circle on it. It needs measured sizes, so it runs from
        /// OnWindowFocusChanged. It returns early when any of the four buttons is missing from the
        /// layout.
        /// </summary>
        private void InitializeFloatingButtonPositions()
        {
            if (FloatingButtonTop == null || FloatingButtonCenter == null || FloatingButtonBottom == null || FloatingButton == null)
                return;

            // The left margin centres the button within the bubble's width; for example, a 300 px
            // bubble and a 100 px button give 100 px.
            var layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent)
            {
                LeftMargin = (FloatingBubbleLayout.Width - FloatingButton.Width) / 2
            };
            // The bottom margin is added only on Lollipop and later.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Lollipop)
                layoutParams.BottomMargin = Resources.GetDimensionPixelSize(R.Dimension.medium_margin);
            // The button is laid out below the bubble, which is why the bubble is hidden with
            // Invisible instead of Gone: it keeps its space and the button does not move up.
            layoutParams.AddRule(LayoutRules.Below, R.Id.floatingBubble);
            FloatingButton.LayoutParameters = layoutParams;

            // The mode buttons start on the main button's position, and opening animates them out
            // from there.
            FloatingButtonTop.SetX(FloatingButton.GetX());
            FloatingButtonTop.SetY((FloatingButton.GetY()));
            FloatingButtonCenter.SetX(FloatingButton.GetX());
            FloatingButtonCenter.SetY(FloatingButton.GetY());
            FloatingButtonBottom.SetX(FloatingButton.GetX());
            FloatingButtonBottom.SetY((FloatingButton.GetY()));

            // Centre offset of the main button: half its size on Lollipop and later, the full size
            // on earlier versions.
            var centerX = Resources.GetDimension(R.Dimension.floating_button_width) / 2;
            var centerY = Resources.GetDimension(R.Dimension.floating_button_height) / 2;

            // Buttons still open are sent through the close animation, whose end runs
            // HideModeButtonsCommand.
            if (StatusVm.IsModeButtonsVisible)
            {
                AnimateFloatingButtonsClose();
            }
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.Lollipop)
            {
                centerX = Resources.GetDimension(R.Dimension.floating_button_width);
                centerY = Resources.GetDimension(R.Dimension.floating_button_height);
            }
            // Centres the circle on the button: X = button X + centre offset - half the circle
            // width. Example: button X 100, centre offset 28 and circle width 392 give 100 + 28 -
            // 196 = -68.
            FloatingButtonBackgroundCircleImageView.SetX(FloatingButton.GetX() + centerX -
                                                         Resources.GetDimension(
                                                             R.Dimension.floating_button_background_width) / 2);
            FloatingButtonBackgroundCircleImageView.SetY(FloatingButton.GetY() + centerY -
                                                         Resources.GetDimension(
                                                             R.Dimension.floating_button_background_height) / 2);
            // Starts the circle at the small scale the out animator ends on, so the first open
            // grows it from there.
            FloatingButtonBackgroundCircleImageView.ScaleX = FloatingBtnSmallScaleFactor;
            FloatingButtonBackgroundCircleImageView.ScaleY = FloatingBtnSmallScaleFactor;
        }

        private void SetFloatingButtonBindings()
        {
            // A mode change updates the bubble text and the three mode images. Mode must be
            // non-null when this runs, because SetModeButtonImages calls Equals on it.
            _currentModeTextBinding = this.SetBinding(() => StatusVm.Mode)
                .WhenSourceChanges(() =>
                {
                    FloatingBubbleTextView.Text = StatusVm.Mode;
                    SetModeButtonImages();
                });

            // Inverse mapping: the bubble is invisible while the mode buttons are shown and
            // visible while they are hidden.
            _floatingBubbleVisibilityBinding = this.SetBinding(() => StatusVm.IsModeButtonsVisible, () => FloatingBubbleLayout.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.ConvertInverseWithInvisible);

            // The three mode buttons follow the flag directly and are Visible while it is true.
            _floatingButtonLeftVisibilityBinding = this.SetBinding(() => StatusVm.IsModeButtonsVisible, () => FloatingButtonTop.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);
            _floatingButtonCenterVisibilityBinding = this.SetBinding(() => StatusVm.IsModeButtonsVisible, () => FloatingButtonCenter.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);
            _floatingButtonRightVisibilityBinding = this.SetBinding(() => StatusVm.IsModeButtonsVisible, () => FloatingButtonBottom.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);
            // The background circle is hidden with alpha 0 instead of a visibility change, and it
            // keeps its current scale between shows.
            _floatingButtonBackgroundCircleVisibilityBinding = this.SetBinding(() => StatusVm.IsModeButtonsVisible)
                .WhenSourceChanges(() =>
                {
                    (FloatingButtonBackgroundCircleImageView).Alpha = ((StatusVm.IsModeButtonsVisible) ? 1 : 0);
                });
        }

        /// <summary>
        /// Chooses images by comparing Mode with the view model's mode strings; a mode that matches
        /// none of the four leaves the images as they were. Auto dims the hands-on and off images,
        /// Off dims auto and off, HandsOn shows a locked off image, and Unknown shows auto and
        /// hands-on undimmed.
        /// </summary>
        private void SetModeButtonImages()
        {
            if (StatusVm.Mode.Equals(StatusVm.ModeAuto))
            {
                FloatingButtonTop.SetImageResource(R.Drawable.auto);
                FloatingButtonCenter.SetImageResource(R.Drawable.handson_dim);
                FloatingButtonBottom.SetImageResource(R.Drawable.off_dim);
            }
            else if (StatusVm.Mode.Equals(StatusVm.ModeOff))
            {
                FloatingButtonTop.SetImageResource(R.Drawable.auto_dim);
                FloatingButtonCenter.SetImageResource(R.Drawable.handson);
                FloatingButtonBottom.SetImageResource(R.Drawable.off_dim);
            }
            else if (StatusVm.Mode.Equals(StatusVm.ModeHandsOn))
            {
                FloatingButtonTop.SetImageResource(R.Drawable.auto);
                FloatingButtonCenter.SetImageResource(R.Drawable.handson);
                FloatingButtonBottom.SetImageResource(R.Drawable.off_dim_locked);
            }
            else if (StatusVm.Mode.Equals(StatusVm.ModeUnknown))
            {
                FloatingButtonTop.SetImageResource(R.Drawable.auto);
                FloatingButtonCenter.SetImageResource(R.Drawable.handson);
                FloatingButtonBottom.SetImageResource(R.Drawable.off_dim);
            }
        }

        /// <summary>
        /// Shows the three mode buttons at once, without waiting for the visibility bindings to
        /// react to ShowModeButtonsCommand.
        /// </summary>
        private void EnableModeButtonsVisibility()
        {
            FloatingButtonCenter.Visibility = ViewStates.Visible;
            FloatingButtonBottom.Visibility = ViewStates.Visible;
            FloatingButtonTop.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The main button stops taking clicks until an appearance animation ends and turns it back
        /// on. The direction comes from IsModeButtonsVisible at call time: open buttons close and
        /// closed buttons open.
        /// </summary>
        private void AnimateFloatingButtons()
        {
            FloatingButton.Clickable = false;
            // Animate out
            if (StatusVm.IsModeButtonsVisible)
            {
                AnimateFloatingButtonsClose();
            }
            else  // Animate in
            {
                // Opening targets are negative offsets from the main button's position, so the
                // buttons move up and to the left: the top one straight up, the centre one
                // diagonally, the bottom one mostly left.
                AnimateFloatingButtonAppearance(FloatingButtonTop, true, 0,
                        -Resources.GetDimensionPixelSize(R.Dimension.floating_button_margin_y));
                AnimateFloatingButtonAppearance(FloatingButtonCenter, true,
                        -Resources.GetDimensionPixelSize(R.Dimension.floating_button_margin),
                        -Resources.GetDimensionPixelSize(R.Dimension.floating_button_margin_small));
                AnimateFloatingButtonAppearance(FloatingButtonBottom, true,
                        -Resources.GetDimensionPixelSize(R.Dimension.floating_button_margin_x),
                        -Resources.GetDimensionPixelSize(R.Dimension.medium_margin));

                // The circle grows and the main button turns to -45 degrees along with the
                // buttons.
                AnimateFloatingButtonBackground(true);
                AnimateFloatingButtonRotation(true);
            }
        }

        /// <summary>
        /// Closing offsets are added to each button's current position, not to the main button's.
        /// Each of the three animations runs HideModeButtonsCommand when it ends, so the command
        /// runs three times per close.
        /// </summary>
        private void AnimateFloatingButtonsClose()
        {
            AnimateFloatingButtonAppearance(FloatingButtonTop, false, 0, Resources.GetDimensionPixelSize(R.Dimension.floating_button_margin_y));
            AnimateFloatingButtonAppearance(FloatingButtonCenter, false, Resources.GetDimensionPixelSize(R.Dimension.floating_button_margin), Resources.GetDimensionPixelSize(R.Dimension.floating_button_margin_small));
            AnimateFloatingButtonAppearance(FloatingButtonBottom, false, Resources.GetDimensionPixelSize(R.Dimension.floating_button_margin_x), 0);
            AnimateFloatingButtonBackground(false);
            AnimateFloatingButtonRotation(false);
        }

        /// <summary>
        /// The rotation runs from a fixed start value, so a close always starts at -45 degrees,
        /// even if the open animation had not finished.
        /// </summary>
        private void AnimateFloatingButtonRotation(bool animateIn)
        {
            var rotateFloatingButton = animateIn
                ? ObjectAnimator.OfFloat(FloatingButton, "Rotation", 0, -45)
                : ObjectAnimator.OfFloat(FloatingButton, "Rotation", -45, 0);
            rotateFloatingButton.SetDuration(AnimationDuration);
            rotateFloatingButton.Start();
        }

        /// <summary>
        /// Built once: the in animator scales the circle to 1.0 and the out animator to the small
        /// factor, both over AnimationDuration.
        /// </summary>
        private void InitializeFloatingButtonBackgroundAnimators()
        {
            _scaleFloatingBtnBgInAnimator = new ObjectAnimator();
            _scaleFloatingBtnBgOutAnimator = new ObjectAnimator();

            _scaleFloatingBtnBgInAnimator = ObjectAnimator.OfPropertyValuesHolder(FloatingButtonBackgroundCircleImageView, _pvhX, _pvhY);
            _scaleFloatingBtnBgInAnimator.SetDuration(AnimationDuration);
            _scaleFloatingBtnBgOutAnimator = ObjectAnimator.OfPropertyValuesHolder(FloatingButtonBackgroundCircleImageView, _pvhX2, _pvhY2);
            _scaleFloatingBtnBgOutAnimator.SetDuration(AnimationDuration);
        }

        /// <summary>
        /// The null-conditional calls do nothing if the animators have not been built yet.
        /// </summary>
        private void AnimateFloatingButtonBackground(bool animateIn)
        {
            if (animateIn)
            {
                _scaleFloatingBtnBgInAnimator?.Start();
            }
            else
            {
                _scaleFloatingBtnBgOutAnimator?.Start();
            }
        }

        /// <summary>
        /// Moves one mode button to a new X and Y by pixel offsets; opening measures from the main
        /// button and closing from the view's own position. Example: with the main button at (500,
        /// 1200) and floating_button_margin_y at 150, opening moves the top button to (500, 1050),
        /// and closing from there adds 150, bringing it back to 1200.
        /// </summary>
        private void AnimateFloatingButtonAppearance(View view, bool animateIn, long x, long y)
        {
            if (view == null)
                return;

            // The button cannot be tapped while it moves; only an opening animation makes it
            // clickable again.
            view.Clickable = false;
            PropertyValuesHolder pvhX;
            PropertyValuesHolder pvhY;

            if (animateIn)
            {
                pvhX = PropertyValuesHolder.OfFloat("X", FloatingButton.GetX() + x);
                pvhY = PropertyValuesHolder.OfFloat("Y", FloatingButton.GetY() + y);
            }
            else
            {
                pvhX = PropertyValuesHolder.OfFloat("X", view.GetX() + x);
                pvhY = PropertyValuesHolder.OfFloat("Y", view.GetY() + y);
            }

            var objectAnimator = ObjectAnimator.OfPropertyValuesHolder(view, pvhX, pvhY);
            objectAnimator.SetDuration(AnimationDuration);
            // On end, a closed button triggers HideModeButtonsCommand and an opened one becomes
            // clickable; in both cases the main button accepts clicks again.
            objectAnimator.AnimationEnd += (a, e) =>
            {
                if (!animateIn)
                {
                    StatusVm.HideModeButtonsCommand.Execute(null);
                }
                else
                {
                    view.Clickable = true;
                }
                FloatingButton.Clickable = true;
            };
            objectAnimator.Start();
        }

        protected void ShowFloatingButton(bool showFloatingButton)
        {
            RelativeLayout floatingButtonLayout = FindViewById<RelativeLayout>(R.Id.floating_action_button_layout);

            // A layout without the floating button container is left unchanged.
            if(floatingButtonLayout != null)
                floatingButtonLayout.Visibility = BooleanToVisibilityConverter.Convert(showFloatingButton);
        }

        /// <summary>
        /// A tap on the search result panel closes the search through the view model.
        /// </summary>
        private void CloseSearchCommandExecute(object o, EventArgs e)
        {
            SideMenuVm.CloseSearchCommand.Execute(null);
        }

        /// <summary>
        /// Toolbar toggle: while the logo view is visible, it switches to the search field.
        /// Otherwise it restores the logo, clears the text, closes the search in the view model and
        /// sets the search icon back. Clearing the text also clears SideMenuVm.SearchText through
        /// the two-way binding.
        /// </summary>
        private void ToggleMenuLogoCommandExecute(object o, EventArgs e)
        {
            if (DorreviaLogo.Visibility == ViewStates.Visible)
            {
                SetSearchLayout();
            }
            else
            {
                DorreviaLogo.Visibility = ViewStates.Visible;
                SearchEditText.Visibility = ViewStates.Gone;
                SearchEditText.Text = "";
                SideMenuVm.CloseSearchCommand.Execute(null);
                ToolbarLogoToggle.SetImageResource(R.Drawable.icon_search);
            }
        }

        /// <summary>
        /// Focus is requested before the keyboard is forced open, so the keyboard targets the
        /// search field.
        /// </summary>
        private void SetSearchLayout()
        {
            DorreviaLogo.Visibility = ViewStates.Gone;
            SearchEditText.Visibility = ViewStates.Visible;
            SearchEditText.RequestFocus();
            ((InputMethodManager)GetSystemService(InputMethodService)).ShowSoftInput(SearchEditText, ShowFlags.Forced);
            ToolbarLogoToggle.SetImageResource(R.Drawable.icon_nav_close);
        }

        /// <summary>
        /// Status, alarm log and disconnect close the drawer before running their command; the main
        /// menu, quick menu, LCP copy and settings toggles leave it open.
        /// </summary>
        private void ToggleStatusMenuCommandExecute(object o, EventArgs e)
        {
            CloseDrawerIfOpen();
            SideMenuVm.ToggleStatusMenuCommand.Execute(null);
        }

        private void ToggleMainMenuCommandExecute(object o, EventArgs e)
        {
            SideMenuVm.ToggleMainMenuCommand.Execute(null);
        }

        private void ToggleQuickMenuCommandExecute(object o, EventArgs e)
        {
            SideMenuVm.ToggleQuickMenuCommand.Execute(null);
        }

        private void ToggleAlarmMenuCommandExecute(object o, EventArgs e)
        {
            CloseDrawerIfOpen();
            SideMenuVm.ToggleAlarmMenuCommand.Execute(null);
        }

        /// <summary>
        /// Only full Internet access counts; any other NetworkAccess value, such as Local or
        /// ConstrainedInternet, returns false.
        /// </summary>
        public bool IsConnectedToInternet()
        {
            if (Xamarin.Essentials.Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return true;
            }else
            {
                return false;
            }
        }


        private void ToggleDisconnectCommandExecute(object o, EventArgs e)
        {
            CloseDrawerIfOpen();
            SideMenuVm.DisconnectCommand.Execute(null);
        }

        private void ToggleLcpCopyCommandExecute(object o, EventArgs e)
        {
            SideMenuVm.ToggleLcpCopyMenuCommand.Execute(null);
        }

        private void ToggleAppSettingsCommandExecute(object o, EventArgs e)
        {
            SideMenuVm.ToggleAppSettingsMenu.Execute(null);
        }

        /// <summary>
        /// Uses the backing field, so nothing happens until SetContentView has looked the drawer
        /// up.
        /// </summary>
        private void ToggleDrawer(object o, EventArgs e)
        {
            if (_drawerLayout == null)
                return;
            if (_drawerLayout.IsDrawerOpen(SideMenuView))
            {
                _drawerLayout.CloseDrawer(SideMenuView);
            }
            else
            {
                _drawerLayout.OpenDrawer(SideMenuView);
            }
        }

        /// <summary>
        /// Sends a back-button click through OnBackPressed, so the drawer and activity-type rules
        /// apply.
        /// </summary>
        private void BackButtonPressed(object obj, EventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// AnimateFloatingButtons reads IsModeButtonsVisible before ShowModeButtonsCommand runs, so
        /// the direction depends on the state before the tap. The buttons are then made visible
        /// directly.
        /// </summary>
        private void FloatingButtonMainClicked(object o, EventArgs e)
        {
            AnimateFloatingButtons();
            StatusVm.ShowModeButtonsCommand.Execute(null);
            EnableModeButtonsVisibility();
        }

        /// <summary>
        /// Each mode button runs the same toggle animation, which closes the open buttons, and then
        /// sets its mode: top sets auto, centre sets hands-on, bottom sets off.
        /// </summary>
        private void FloatingButtonTopClicked(object o, EventArgs e)
        {
            AnimateFloatingButtons();
            StatusVm.SetModeAutoOnCommand.Execute(null);
        }

        private void FloatingButtonCenterClicked(object o, EventArgs e)
        {
            AnimateFloatingButtons();
            StatusVm.SetModeHandsOnCommand.Execute(null);
        }

        private void FloatingButtonBottomClicked(object o, EventArgs e)
        {
            AnimateFloatingButtons();
            StatusVm.SetModeOffCommand.Execute(null);
        }

        /// <summary>
        /// Only an Enter key-down opens the search panel, runs the search and hides the keyboard.
        /// Every other key event, including the Enter key-up, sets Handled to false so the EditText
        /// still processes it.
        /// </summary>
        private void SearchEditTextEntered(object sender, View.KeyEventArgs e)
        {
            if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
            {
                SideMenuVm.OpenSearchCommand.Execute(null);
                SideMenuVm.SearchParameterCommand.Execute(null);
                ((InputMethodManager)GetSystemService(InputMethodService)).HideSoftInputFromWindow(_searchEditText.WindowToken, 0);
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// A tap first clears every item's selection. A parameter row toggles from its earlier
        /// state: a collapsed row expands and an expanded one collapses. Its group is then loaded,
        /// the adapter redraws, and the list scrolls back to SelectedItemIndex. Any other row
        /// clears the parameter selection and runs ItemSelectedCommand with the item. Example:
        /// tapping an expanded parameter row reads temp as true, resets it, then sets IsSelected to
        /// false, so the row collapses.
        /// </summary>
        private async void SideMenuitemSelectedCommandExecute(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes DataSource directly, which holds as long as the list has no
            // header rows.
            var selectedItem = _sideMenuItemAdapter.DataSource[e.Position];
            var temp = selectedItem.IsSelected;
            //Resetting all items
            foreach (var item in _sideMenuItemAdapter.DataSource)
            {
                item.IsSelected = false;
            }
            if (selectedItem.Type == SideMenuItemViewModel.ItemType.SidemenuParameters || selectedItem.Type == SideMenuItemViewModel.ItemType.StatusParameters)
            {
                selectedItem.IsSelected = !temp;
                // Awaited before NotifyDataSetChanged, so the rows redraw only after the group has
                // loaded; the async void handler hands control back to the click dispatch at this
                // await.
                await ParamListVm.ResetAndLoadAsync(SideMenuVm.GetMenuGroup(selectedItem));
                _sideMenuItemAdapter.NotifyDataSetChanged();
                SideMenuItemListView.SetSelection(SideMenuVm.SelectedItemIndex);
            }
            else
            {
                ParamListVm.ClearSelection();
                SideMenuVm.ItemSelectedCommand.Execute(_sideMenuItemAdapter.DataSource[e.Position]);
            }
        }

        /// <summary>
        /// The position maps into the parameter adapter shown by the expanded row's inner list.
        /// </summary>
        private void ParameterSelectedCommandExecute(object sender, AdapterView.ItemClickEventArgs e)
        {
            ParamListVm.ConverterSelectedCommand.Execute(_paramListAdapter.DataSource[e.Position]);
        }

        /// <summary>
        /// Runs ItemSelectedCommand with the current search result, which is null when no result is
        /// shown.
        /// </summary>
        private void SearchItemSelectedCommandExecute(object sender, EventArgs e)
        {
            SideMenuVm.ItemSelectedCommand.Execute(SideMenuVm.SearchParameterResult);
        }

        /// <summary>
        /// Attaches handlers on each resume. The views that are not cached (the toggles, the radio
        /// group and the search result panel) are resolved by id on each call.
        /// </summary>
        private void RegisterClickEvents()
        {
            SearchLayout.Click += CloseSearchCommandExecute;
            ToolbarLogoToggle.Click += ToggleMenuLogoCommandExecute;

            StatusButton.Click += ToggleStatusMenuCommandExecute;
            MainMenuButton.Click += ToggleMainMenuCommandExecute;
            QuickMenuButton.Click += ToggleQuickMenuCommandExecute;
            AlarmLogButton.Click += ToggleAlarmMenuCommandExecute;
            DisconnectButton.Click += ToggleDisconnectCommandExecute;
            LcpCopyButton.Click += ToggleLcpCopyCommandExecute;
            AppSettingsButton.Click += ToggleAppSettingsCommandExecute;
            SidemenuRadioGroup.Click += RadioGroupBoundsClicked;

            StatusButton.CheckedChange += SetSideMenuListViewVisibility;
            MainMenuButton.CheckedChange += SetSideMenuListViewVisibility;
            QuickMenuButton.CheckedChange += SetSideMenuListViewVisibility;
            AlarmLogButton.CheckedChange += SetSideMenuListViewVisibility;
            LcpCopyButton.CheckedChange += SetSideMenuListViewVisibility;
            AppSettingsButton.CheckedChange += SetSideMenuListViewVisibility;


            SideMenuButton.Click += ToggleDrawer;
            FloatingButton.Click += FloatingButtonMainClicked;
            FloatingButtonTop.Click += FloatingButtonTopClicked;
            FloatingButtonCenter.Click += FloatingButtonCenterClicked;
            FloatingButtonBottom.Click += FloatingButtonBottomClicked;

            SearchEditText.KeyPress += SearchEditTextEntered;
            SearchResultLayout.Click += SearchItemSelectedCommandExecute;
            SideMenuItemListView.ItemClick += SideMenuitemSelectedCommandExecute;
        }

        /// <summary>
        /// A click on the radio group itself, rather than on one of its toggles, clears the item
        /// selections in the view model.
        /// </summary>
        private void RadioGroupBoundsClicked(object sender, EventArgs e)
        {
            SideMenuVm.ClearSideMenuItemSelections();
        }

        /// <summary>
        /// Runs from OnPause after the status view model is paused. Removal with -= matches by
        /// delegate, so a handler that is not currently attached is skipped without error.
        /// </summary>
        private void ClearClickEvents()
        {
            ToolbarLogoToggle.Click -= ToggleMenuLogoCommandExecute;
            SearchLayout.Click -= CloseSearchCommandExecute;
            StatusButton.Click -= ToggleStatusMenuCommandExecute;
            MainMenuButton.Click -= ToggleMainMenuCommandExecute;
            QuickMenuButton.Click -= ToggleQuickMenuCommandExecute;
            AlarmLogButton.Click -= ToggleAlarmMenuCommandExecute;
            DisconnectButton.Click -= ToggleDisconnectCommandExecute;
            LcpCopyButton.Click -= ToggleLcpCopyCommandExecute;
            AppSettingsButton.Click -= ToggleAppSettingsCommandExecute;

            StatusButton.CheckedChange -= SetSideMenuListViewVisibility;
            MainMenuButton.CheckedChange -= SetSideMenuListViewVisibility;
            QuickMenuButton.CheckedChange -= SetSideMenuListViewVisibility;
            LcpCopyButton.CheckedChange -= SetSideMenuListViewVisibility;
            AlarmLogButton.CheckedChange -= SetSideMenuListViewVisibility;

            SideMenuButton.Click -= ToggleDrawer;
            FloatingButton.Click -= FloatingButtonMainClicked;
            FloatingButtonTop.Click -= FloatingButtonTopClicked;
            FloatingButtonCenter.Click -= FloatingButtonCenterClicked;
            FloatingButtonBottom.Click -= FloatingButtonBottomClicked;

            SearchEditText.KeyPress -= SearchEditTextEntered;
            SearchResultLayout.Click -= SearchItemSelectedCommandExecute;

            SideMenuItemListView.ItemClick -= SideMenuitemSelectedCommandExecute;
        }
    }
}
