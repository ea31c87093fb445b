/*
 * Connects the app to a drive and opens the status page on success. Connect, behind
 * ConnectCommand, uses ISettings.DriveAddress when it is set and DeviceAddress otherwise.
 * ConnectDemoModeAsync passes the simulation address instead. Both go through ConnectAsync, which
 * stores the demo flag in the settings before connecting. ResumeAsync and PauseAsync attach and
 * detach the Wi-Fi state handler around initializing and deinitializing the connector, and
 * UpdateNetwork refreshes the shown network name and the access-point flag.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Connection;
using WLCP.Common.Source.Adapter.Device;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.Adapter.WifiConnection;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Device connection screen: connects to the real drive at DeviceAddress (or at
    /// ISettings.DriveAddress when a run sets one) or to the simulated drive, then opens the status
    /// page; shows the joined Wi-Fi network while the screen is up.
    /// </summary>
    public class DeviceConnectionViewModel : WlcpViewModelBase
    {
        private readonly IDeviceConnector _deviceConnector;
        private readonly IWifiConnector _wifiConnector;
        private readonly IWlcpNavigation _navigation;
        private readonly IWlcpDialogService _dialogService;
        private readonly ISettings _settings;
        private readonly ILogger _logger;
        private string _currentNetworkSsid;

        public DeviceConnectionViewModel(IDeviceConnector deviceConnector, IWifiConnector wifiConnector, IWlcpNavigation navigation,
            IWlcpDialogService dialogService, ISettings settings, ILogger logger)
        {
            _deviceConnector = deviceConnector;
            _wifiConnector = wifiConnector;
            _navigation = navigation;
            _dialogService = dialogService;
            _settings = settings;
            _logger = logger;
            Title = AppResources.DeviceConnection_AppBarTitle;
            // The command's enabled state reads IsThinking, so ConnectAsync calls
            // RaiseCanExecuteChanged after each change of IsThinking to disable and re-enable the
            // button.
            ConnectCommand = new RelayCommand(Connect, () => !IsThinking);
        }

        public string AppBarTitle => AppResources.DeviceConnection_AppBarTitle;

        public string FirstInstruction => AppResources.DeviceConnection_FirstInstruction;

        public string SecondInstruction => AppResources.DeviceConnection_SecondInstruction;

        public string ChooseConnectionTitle => AppResources.DeviceConnection_ChooseConnectionTitle;

        public string RealDeviceTitle => AppResources.DeviceConnection_RealDeviceTitle;

        public string OnlineConnection => AppResources.DeviceConnection_OnlineConnection;

        public string DemoModeTitle => AppResources.DeviceConnection_DemoModeTitle;

        public string OfflineConnection => AppResources.DeviceConnection_OfflineConnection;

        public string GetConnectedTitle => AppResources.DeviceConnection_GetConnectedTitle;

        public string ConnectedToText => AppResources.DeviceConnection_ConnectedToText;

        public string WifiButtonText => AppResources.DeviceConnection_WifiButtonText;

        public string WifiButtonHelpText => AppResources.DeviceConnection_WifiButtonHelpText;

        public string LaunchButtonText => AppResources.DeviceConnection_LaunchButtonText;

        /// <summary>
        /// Address of the real drive, as the screen names it.
        /// </summary>
        public string DeviceAddress { get; set; }

        /// <summary>
        /// Name of the joined Wi-Fi network.
        /// </summary>
        public string CurrentNetworkSsid
        {
            get => _currentNetworkSsid;
            private set => Set(ref _currentNetworkSsid, value);
        }

        /// <summary>
        /// True while a real drive is connected over Wi-Fi.
        /// </summary>
        public bool isConnectedToAccessPoint => _wifiConnector.IsConnected;

        /// <summary>
        /// Connects to the real drive.
        /// </summary>
        public RelayCommand ConnectCommand { get; }

        /// <summary>
        /// Demo mode takes the same path as a real connection; only the address and the true demo
        /// flag differ.
        /// </summary>
        public async Task ConnectDemoModeAsync()
        {
            await ConnectAsync(SwitchingDeviceFactory.SimulationAddress, true);
        }

        public override async Task ResumeAsync()
        {
            // Removing before adding keeps a single subscription when ResumeAsync runs twice
            // without a PauseAsync in between; removing a handler that is not attached does
            // nothing.
            _wifiConnector.WifiNetworkStateChanged -= OnWifiNetworkStateChanged;
            _wifiConnector.WifiNetworkStateChanged += OnWifiNetworkStateChanged;
            await _wifiConnector.InitializeAsync();
            // Shows the current network right away instead of waiting for the first state change
            // event.
            UpdateNetwork();
        }

        public override async Task PauseAsync()
        {
            // Detaching first keeps state events raised during deinitialization from reaching the
            // paused screen.
            _wifiConnector.WifiNetworkStateChanged -= OnWifiNetworkStateChanged;
            await _wifiConnector.DeinitializeAsync();
        }

        /// <summary>
        /// async void, as RelayCommand takes a plain Action; a null ISettings.DriveAddress falls
        /// back to the address on the screen.
        /// </summary>
        private async void Connect()
        {
            await ConnectAsync(_settings.DriveAddress ?? DeviceAddress, false);
        }

        private async Task ConnectAsync(string address, bool demo)
        {
            // ConnectDemoModeAsync does not pass through the command's CanExecute, so this check
            // is what stops a second connection while one is running.
            if (IsThinking)
            {
                return;
            }

            IsThinking = true;
            ConnectCommand.RaiseCanExecuteChanged();
            bool connected;
            try
            {
                // Set before connecting, so the flag matches this attempt; it stays set even when
                // the connection fails.
                _settings.IsDemoMode = demo;
                connected = await _deviceConnector.ConnectAsync(address);
            }
            catch (Exception e)
            {
                // A thrown exception counts as a refused connection: it is logged and gets the
                // same error dialog.
                _logger?.Error("Connecting failed", e);
                connected = false;
            }
            finally
            {
                // Cleared before navigating or showing the dialog, so the button is enabled again
                // while the error dialog is up.
                IsThinking = false;
                ConnectCommand.RaiseCanExecuteChanged();
            }

            if (connected)
            {
                _navigation.NavigateTo(WlcpNavigationService.PageKeys.Status);
            }
            else
            {
                await _dialogService.ShowErrorAsync(AppResources.DeviceConnection_ErrorTitle, AppResources.DeviceConnection_ErrorMessage, AppResources.General_Ok);
            }
        }

        private void OnWifiNetworkStateChanged(object sender, EventArgs e)
        {
            UpdateNetwork();
        }

        private void UpdateNetwork()
        {
            // When Wi-Fi is unavailable or no SSID is reported, the screen shows the no-network
            // text instead of an empty name.
            var ssid = _wifiConnector.IsWifiAvailable ? _wifiConnector.GetCurrentSsid() : null;
            CurrentNetworkSsid = string.IsNullOrEmpty(ssid) ? AppResources.DeviceConnection_NoNetwork : ssid;
            // isConnectedToAccessPoint is computed from the connector and has no setter to raise
            // its change, so it is raised here on every network update.
            RaisePropertyChanged(nameof(isConnectedToAccessPoint));
        }
    }
}
