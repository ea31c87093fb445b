using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;

namespace WLCP.Android.UI
{
    /// <summary>
    /// Activity to show the device connection interface.
    /// </summary>
    [Activity(Label = "DeviceConnectionActivity", NoHistory = false, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class DeviceConnectionActivity : WlcpActivityBase
    {
        #region Constants

        /// <summary>
        /// Default value for the Wlcp IP address.
        /// </summary>
        private const string AddressEditTextDefaultValue = "192.168.1.1";

        #endregion

        /// <summary>
        /// The logger for this activity.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create("DeviceConnectionActivity", true);

        /// <summary>
        /// Gets the id of the last pressed radio button. (Or 0 if no radio button is pressed).
        /// </summary>
        private int _checkedRadioButtonId;

        /// <summary>
        /// The device connect view model.
        /// </summary>
        private DeviceConnectionViewModel _deviceConnectionViewModel;

        #region UI

        /// <summary>
        /// The loading bar control.
        /// </summary>
        private ProgressBar _loadingBar;

        /// <summary>
        /// The app bar title control.
        /// </summary>
        private TextView _appBarTitle;

        /// <summary>
        /// The get connected title control.
        /// </summary>
        private TextView _getConnectedTitle;

        /// <summary>
        /// The demo mode title control.
        /// </summary>
        private TextView _demoModeTitle;

        /// <summary>
        /// The real device title control.
        /// </summary>
        private TextView _realDeviceTitle;

        /// <summary>
        /// The get connected bottom line control.
        /// </summary>
        private View _getConnectedBottomLine;

        /// <summary>
        /// The connection layout control.
        /// </summary>
        private RelativeLayout _connectionLayout;

        /// <summary>
        /// The wifi network text view control.
        /// </summary>
        private TextView _wifiNetworkTextView;

        /// <summary>
        /// The connected to text view control.
        /// </summary>
        private TextView _connectedToTextView;

        /// <summary>
        /// The online connection control.
        /// </summary>
        private TextView _onlineConnection;

        /// <summary>
        /// The offline connection control.
        /// </summary>
        private TextView _offlineConnection;

        /// <summary>
        /// The first instruction control.
        /// </summary>
        private TextView _firstInstruction;

        /// <summary>
        /// The second instruction control.
        /// </summary>
        private TextView _secondInstruction;

        /// <summary>
        /// The choose connection title control.
        /// </summary>
        private TextView _chooseConnectionTitle;

        /// <summary>
        /// The device radio button control.
        /// </summary>
        private RadioButton _deviceButton;

        /// <summary>
        /// The demo radio button control.
        /// </summary>
        private RadioButton _demoButton;

        /// <summary>
        /// The wifi settings button control.
        /// </summary>
        private Button _wifiSettingsButton;

        /// <summary>
        /// The wifi settings help text view control.
        /// </summary>
        private TextView _wifiSettingsHelpTextView;

        /// <summary>
        /// The launch button control.
        /// </summary>
        private Button _launchButton;

        #endregion

        #region ViewModel

        /// <summary>
        /// Gets the device connection view model.
        /// </summary>
        private DeviceConnectionViewModel DeviceConnectionViewModel => _deviceConnectionViewModel ?? (_deviceConnectionViewModel = ViewModelLocator.Current.DeviceConnection);

        #endregion

        #region UI

        /// <summary>
        /// Gets the loading bar control.
        /// </summary>
        private ProgressBar LoadingBar => _loadingBar ?? (_loadingBar = FindViewById<ProgressBar>(Resource.Id.LoadingBar));

        /// <summary>
        /// Gets the app bar title control.
        /// </summary>
        private TextView AppBarTitle => _appBarTitle ?? (_appBarTitle = FindViewById<TextView>(Resource.Id.DeviceSelectionAppBarTitle));

        /// <summary>
        /// Gets the get connected title control.
        /// </summary>
        private TextView GetConnectedTitle => _getConnectedTitle ?? (_getConnectedTitle = FindViewById<TextView>(Resource.Id.GetConnectedTitle));

        /// <summary>
        /// Gets the demo mode title.
        /// </summary>
        private TextView DemoModeTitle => _demoModeTitle ?? (_demoModeTitle = FindViewById<TextView>(Resource.Id.DemoModeTitle));

        /// <summary>
        /// Gets the real device title control.
        /// </summary>
        private TextView RealDeviceTitle => _realDeviceTitle ?? (_realDeviceTitle = FindViewById<TextView>(Resource.Id.RealDeviceTitle));

        /// <summary>
        /// Gets the get connected bottom line control.
        /// </summary>
        private View GetConnectedBottomLine => _getConnectedBottomLine ?? (_getConnectedBottomLine = FindViewById<View>(Resource.Id.GetConnectedBottomLine));

        /// <summary>
        /// Gets the connection layout control.
        /// </summary>
        private RelativeLayout ConnectionLayout => _connectionLayout ?? (_connectionLayout = FindViewById<RelativeLayout>(Resource.Id.ConnectionLayout));

        /// <summary>
        /// Gets the wifi network text view control.
        /// </summary>
        private TextView WifiNetworkTextView => _wifiNetworkTextView ?? (_wifiNetworkTextView = FindViewById<TextView>(Resource.Id.WifiTextView));

        /// <summary>
        /// Gets the connected to text view control.
        /// </summary>
        private TextView ConnectedToTextView => _connectedToTextView ?? (_connectedToTextView = FindViewById<TextView>(Resource.Id.ConnectedToTextView));

        /// <summary>
        /// Gets the online connection title control.
        /// </summary>
        private TextView OnlineConnection => _onlineConnection ?? (_onlineConnection = FindViewById<TextView>(Resource.Id.OnlineConnection));

        /// <summary>
        /// Gets the offline connection control.
        /// </summary>
        private TextView OfflineConnection => _offlineConnection ?? (_offlineConnection = FindViewById<TextView>(Resource.Id.OfflineConnection));

        /// <summary>
        /// Gets the first instruction control.
        /// </summary>
        private TextView FirstInstruction => _firstInstruction ?? (_firstInstruction = FindViewById<TextView>(Resource.Id.FirstInstruction));

        /// <summary>
        /// Gets the second instruction control.
        /// </summary>
        private TextView SecondInstruction => _secondInstruction ?? (_secondInstruction = FindViewById<TextView>(Resource.Id.SecondInstruction));

        /// <summary>
        /// Gets the choose connection title control.
        /// </summary>
        private TextView ChooseConnectionTitle => _chooseConnectionTitle ?? (_chooseConnectionTitle = FindViewById<TextView>(Resource.Id.ChooseConnectionTitle));

        /// <summary>
        /// Gets the device radio button control.
        /// </summary>
        public RadioButton DeviceButton => _deviceButton ?? (_deviceButton = FindViewById<RadioButton>(Resource.Id.DeviceButton));

        /// <summary>
        /// Gets the demo radio button control.
        /// </summary>
        private RadioButton DemoButton => _demoButton ?? (_demoButton = FindViewById<RadioButton>(Resource.Id.DemoButton));

        /// <summary>
        /// Gets the wifi settings button control.
        /// </summary>
        private Button WifiSettingsButton => _wifiSettingsButton ?? (_wifiSettingsButton = FindViewById<Button>(Resource.Id.WifiSettingsButton));

        /// <summary>
        /// Gets the wifi settings help text view control.
        /// </summary>
        private TextView WifiSettingsHelpTextView => _wifiSettingsHelpTextView ?? (_wifiSettingsHelpTextView = FindViewById<TextView>(Resource.Id.WifiSettingsHelpTextView));

        /// <summary>
        /// Gets the launch button.
        /// </summary>
        private Button LaunchButton => _launchButton ?? (_launchButton = FindViewById<Button>(Resource.Id.LaunchWLCPButton));

        #endregion

        #region Binding

        /// <summary>
        /// The binding for the progress bar.
        /// </summary>
        private Binding _progressBarBinding;

        /// <summary>
        /// The binding for the wifi network text.
        /// </summary>
        private Binding _wifiNetworkBinding;

        #endregion

        /// <inheritdoc />
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _logger?.Info("OnCreate");

            // The window must draw the system bar background and must not keep a translucent
            // status bar, or the status bar colour set below has no effect.
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            // The status bar is only tinted from Android M upwards; older versions keep their
            // default colour.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.ColorPrimaryDark)));
            }

            SetContentView(Resource.Layout.DeviceConnectionActivity);
            
            // Only the texts are set here; handlers and bindings are added in OnResume and taken
            // away in OnPause, so each resume adds them once.
            SetupTexts();
        }
        

        /// <summary>
        /// Setup the texts on the view.
        /// </summary>
        private void SetupTexts()
        {
            AppBarTitle.Text = DeviceConnectionViewModel.AppBarTitle;
            FirstInstruction.Text = DeviceConnectionViewModel.FirstInstruction;
            SecondInstruction.Text = DeviceConnectionViewModel.SecondInstruction;
            ChooseConnectionTitle.Text = DeviceConnectionViewModel.ChooseConnectionTitle;
            RealDeviceTitle.Text = DeviceConnectionViewModel.RealDeviceTitle;
            OnlineConnection.Text = DeviceConnectionViewModel.OnlineConnection;
            DemoModeTitle.Text = DeviceConnectionViewModel.DemoModeTitle;
            OfflineConnection.Text = DeviceConnectionViewModel.OfflineConnection;
            GetConnectedTitle.Text = DeviceConnectionViewModel.GetConnectedTitle;
            ConnectedToTextView.Text = DeviceConnectionViewModel.ConnectedToText;
            WifiSettingsButton.Text = DeviceConnectionViewModel.WifiButtonText;
            WifiSettingsHelpTextView.Text = DeviceConnectionViewModel.WifiButtonHelpText;
            LaunchButton.Text = DeviceConnectionViewModel.LaunchButtonText;
        }

        /// <summary>
        /// Configure the view.
        /// </summary>
        private void SetupView()
        {
            DeviceButton.CheckedChange += OnCheckedChange;
            DemoButton.CheckedChange += OnCheckedChange;
            WifiSettingsButton.Click += WifiSettingsClicked;
            LaunchButton.Click += ConnectClicked;
            GetConnectedTitle.Click += ShowConnectionLayout;
        }

        /// <summary>
        /// Bind data to the UI controls.
        /// </summary>
        private void BindData()
        {
            _progressBarBinding = this.SetBinding(() => DeviceConnectionViewModel.IsThinking).WhenSourceChanges(() =>
            {
                LoadingBar.Visibility = BooleanToVisibilityConverter.Convert(DeviceConnectionViewModel.IsThinking);
            });

            // This is a one-way binding from the network name in the view model to the Wi-Fi text
            // view.
            _wifiNetworkBinding = this.SetBinding(() => DeviceConnectionViewModel.CurrentNetworkSsid, () => WifiNetworkTextView.Text);
        }

        #region Event Handlers

        /// <summary>
        /// Called when a realdevice/demo radio button is checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The arguments.</param>
        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var radioButton = sender as RadioButton;
            // Both radio buttons use this handler, and it also runs when a button is unchecked;
            // only the check event should change the selection.
            if (radioButton == null || !e.IsChecked) return;
            RadioButtonChecked(radioButton);
        }

        /// <summary>
        /// Called when either realdevice or demo radio button is checked.
        /// </summary>
        /// <param name="radioButton">The checked radio button.</param>
        private void RadioButtonChecked(RadioButton radioButton)
        {
            var selectedColor = new Color(ContextCompat.GetColor(this, (Resource.Color.EdgeBlue)));
            var normalColor = new Color(ContextCompat.GetColor(this, (Resource.Color.ColorPrimaryDark)));
            
            // Any checked choice enables launching, because _checkedRadioButtonId now matches one
            // of the two buttons.
            LaunchButton.Enabled = true;
            _checkedRadioButtonId = radioButton.Id;

            switch (_checkedRadioButtonId)
            {
                case Resource.Id.DeviceButton:
                    // The two buttons are unchecked by hand, since the code does not rely on a
                    // group to keep only one of them checked. Unchecking the other button fires
                    // OnCheckedChange again, but the IsChecked test stops that call.
                    DemoButton.Checked = false;
                    RealDeviceTitle.SetTextColor(selectedColor);
                    DemoModeTitle.SetTextColor(normalColor);
                    HideShowGetConnected(ViewStates.Visible);
                    var scrollView = FindViewById<ScrollView>(Resource.Id.ScrollView);
                    scrollView.SmoothScrollingEnabled = true;
                    // This scrolls so the Wi-Fi network text comes into view once the real-device
                    // section is shown.
                    scrollView.SmoothScrollTo(0, WifiNetworkTextView.Bottom);
                    break;
                case Resource.Id.DemoButton:
                    DeviceButton.Checked = false;
                    DemoModeTitle.SetTextColor(selectedColor);
                    RealDeviceTitle.SetTextColor(normalColor);
                    // With no argument the get-connected section is set to Gone.
                    HideShowGetConnected();
                    break;
            }
        }

        /// <summary>
        /// Hide or show the get connected elements.
        /// </summary>
        /// <param name="viewState">The view state to set.</param>
        private void HideShowGetConnected(ViewStates viewState = ViewStates.Gone)
        {
            GetConnectedTitle.Visibility = viewState;
            GetConnectedBottomLine.Visibility = viewState;
            ConnectionLayout.Visibility = viewState;
        }

        /// <summary>
        /// Decide which type of device that should be used.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The arguments.</param>
        private async void ConnectClicked(object sender, System.EventArgs e)
        {
            // When neither button is checked, _checkedRadioButtonId is 0 and the click does
            // nothing.
            if (_checkedRadioButtonId == DeviceButton.Id)
            {
                // The device address is always set to the fixed default before connecting; no
                // address typed by the user is used here.
                DeviceConnectionViewModel.DeviceAddress = AddressEditTextDefaultValue;
                DeviceConnectionViewModel.ConnectCommand.Execute(null);
            }
            else if (_checkedRadioButtonId == DemoButton.Id)
            {
                await DeviceConnectionViewModel.ConnectDemoModeAsync();
            }
        }

        /// <summary>
        /// Launch the wi-fi settings.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The arguments.</param>
        private void WifiSettingsClicked(object sender, System.EventArgs e)
        {
            // The Wi-Fi settings screen is opened through its action string, and the Intent
            // wrapper is disposed once the activity has been started.
            using (var intent = new Intent("android.settings.WIFI_SETTINGS"))
            {
                this.StartActivity(intent);
            }
        }

        /// <summary>
        /// Show the "get connected" section.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The arguments.</param>
        private void ShowConnectionLayout(object sender, System.EventArgs e)
        {
            // IsShown is read before the change to toggle the section, and read again below after
            // the change, so the arrow picture matches the new state.
            ConnectionLayout.Visibility = ConnectionLayout.IsShown ? ViewStates.Gone : ViewStates.Visible;

            var leftDrawable = ContextCompat.GetDrawable(this, ConnectionLayout.IsShown ? Resource.Drawable.triangle : Resource.Drawable.triangle_down);
            // The variable is named leftDrawable, but it is passed in the right-hand (end) slot.
            GetConnectedTitle.SetCompoundDrawablesWithIntrinsicBounds(null, null, leftDrawable, null);
        }
        
        #endregion

        /// <inheritdoc />
        protected override async void OnResume()
        {
            base.OnResume();
            // Handlers and bindings are added on every resume, which is why OnPause takes all of
            // them away again.
            SetupView();
            BindData();
            
            // The get-connected section starts hidden on each resume. The calls below show it
            // again if the device button is still checked.
            HideShowGetConnected();
            DeviceConnectionViewModel.DeviceAddress = AddressEditTextDefaultValue;
            await DeviceConnectionViewModel.ResumeAsync();

            // Checked states kept from before are applied again after resume. The CheckedChange
            // events did not fire for them, so the colours and sections must be set here.
            if (DemoButton.Checked)
            {
                RadioButtonChecked(DemoButton);
            }
            else if (DeviceButton.Checked)
            {
                RadioButtonChecked(DeviceButton);
            }
        }

        /// <inheritdoc />
        protected override async void OnPause()
        {
            base.OnPause();
            // Both bindings were made in the BindData call from OnResume, so they always exist by
            // the time OnPause runs.
            _progressBarBinding.Detach();
            _wifiNetworkBinding.Detach();
            DeviceButton.CheckedChange -= OnCheckedChange;
            DemoButton.CheckedChange -= OnCheckedChange;
            LaunchButton.Click -= ConnectClicked;
            WifiSettingsButton.Click -= WifiSettingsClicked;
            GetConnectedTitle.Click -= ShowConnectionLayout;
            
            await DeviceConnectionViewModel.PauseAsync();
        }
    }
}
