/*
 * Keeps the status values of the connected drive in step with the drive. ResumeAsync reads the
 * device name, status parameters and values, status message, setups, mode and alert flags once,
 * applies them together, and subscribes to the device's change events. PauseAsync detaches those
 * events and cancels outstanding work. The event handlers post their updates through the UI thread
 * invoker. The mode commands confirm the change, write it to the drive and may navigate. A tile's
 * reading is written to a display-line parameter on the drive, while its chart style lives in
 * GraphStyleList and is saved to local data under GraphStylesKey.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.Helpers.Utility;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Logger;
using WLCP.Core.Platform_features;
using WLCP.Core.Timers;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// The drive's live status, shown by the status screen and by the status bar of every screen:
    /// the status values (which follow the drive's change events while a screen shows), status
    /// message, setups, motor direction, alarm and warning flags, and the control mode with the
    /// Off / Auto on / Hand on commands. Also configures the status tiles: the reading of a tile
    /// is a display-line parameter of the drive (0-20 to 0-24), its chart style is stored on the
    /// phone.
    /// </summary>
    public class StatusViewModel : WlcpViewModelBase
    {
        /// <summary>
        /// Key of the stored tile styles.
        /// </summary>
        public const string GraphStylesKey = "key_status_graph_styles";

        /// <summary>
        /// Number of the drive's first display-line parameter (0-20); tile n shows parameter
        /// 0-(20 + n).
        /// </summary>
        private const int FirstDisplayLineParameter = 20;

        /// <summary>
        /// The drive has five display lines, so five tiles.
        /// </summary>
        private const int DisplayLineCount = 5;

        private readonly IWlcpNavigation _navigation;
        private readonly IWlcpDialogService _dialogService;
        private readonly IPlatformFeatures _platformFeatures;
        private readonly ISettings _settings;
        private readonly ILocalData _localData;
        private readonly IUiThreadInvoker _uiThreadInvoker;
        private readonly IParser _parser;
        private readonly ILogger _logger;
        /// <summary>
        /// The device whose events are attached. It is kept so StopListening detaches from that
        /// same object, even when Device now returns another drive or null.
        /// </summary>
        private IDevice _listenedDevice;
        /// <summary>
        /// Last known list of status parameters, replaced on each StatusParametersChanged event.
        /// Value lists that arrive later are matched to it by index.
        /// </summary>
        private IList<IDeviceParameter> _statusParameters;
        /// <summary>
        /// Identifiers of alerts that have already been notified. ShowAlertState empties it when
        /// the drive has neither alarm nor warning, so an alert that comes back after that is
        /// notified again.
        /// </summary>
        private HashSet<string> _reportedAlerts = new HashSet<string>();
        /// <summary>
        /// Display-line parameter found by the last CreateValueItemList that had options.
        /// ChangeDeviceParameterAsync writes to it.
        /// </summary>
        private IDeviceParameter _tileParameter;
        private string _deviceName;
        private string _connectionStatus;
        private string _statusMessage;
        private string _activeSetup;
        private string _editSetup;
        private string _mode;
        private bool _isModeOff;
        private bool _isModeAutoOn;
        private bool _isModeHandsOn;
        private bool _isModeButtonsVisible;
        /// <summary>
        /// Shown as clockwise until the drive's direction has been read.
        /// </summary>
        private bool _isMotorClockWise = true;
        private bool _isAlarmActive;
        private bool _isWarningActive;
        /// <summary>
        /// Counter with no meaning of its own; only its change is observed.
        /// </summary>
        private int _graphStyleValue;

        public StatusViewModel(IDeviceConnection deviceConnection, IWlcpNavigation navigation, IWlcpDialogService dialogService,
            IPlatformFeatures platformFeatures, ISettings settings, ILocalData localData, IUiThreadInvoker uiThreadInvoker,
            IParser parser, ILogger logger) : base(deviceConnection)
        {
            _navigation = navigation;
            _dialogService = dialogService;
            _platformFeatures = platformFeatures;
            _settings = settings;
            _localData = localData;
            _uiThreadInvoker = uiThreadInvoker;
            _parser = parser;
            _logger = logger;
            Title = AppResources.General_Status;
            // Mode and connection show unknown and disconnected until ResumeAsync has read the
            // drive.
            _mode = ModeUnknown;
            _connectionStatus = StatusDisconnected;

            // Loads the styles stored earlier, or starts empty when none are stored.
            GraphStyleList = _localData.GetStatusGraphStyleNew(GraphStylesKey) ?? new List<IStatusParameterSortHelper>();
            // Pads the loaded list so each of the five display lines has a style entry, even
            // before any status values arrive.
            AddMissingGraphStyles(DisplayLineCount);

            ShowModeButtonsCommand = new RelayCommand(ShowModeButtons);
            HideModeButtonsCommand = new RelayCommand(HideModeButtons);
            SetModeOffCommand = new RelayCommand(SetModeOff);
            SetModeAutoOnCommand = new RelayCommand(SetModeAutoOn);
            SetModeHandsOnCommand = new RelayCommand(SetModeHandsOn);
            NavigateAlarmListCommand = new RelayCommand(NavigateAlarmList);
        }

        public string StatusMessageTitle => AppResources.Status_MessageTitle;

        public string StatusDisconnected => AppResources.Status_Disconnected;

        public string ModeAuto => AppResources.Status_ModeAuto;

        public string ModeOff => AppResources.Status_ModeOff;

        public string ModeHandsOn => AppResources.Status_ModeHandsOn;

        public string ModeUnknown => AppResources.Status_ModeUnknown;

        /// <summary>
        /// One tile per status value of the drive. The collection stays the same object (screens
        /// keep it); a PropertyChanged of Parameters tells that its values changed.
        /// </summary>
        public ObservableCollection<ParameterAccessor> Parameters { get; } = new ObservableCollection<ParameterAccessor>();

        /// <summary>
        /// The chart style of each tile, by tile position.
        /// </summary>
        public IList<IStatusParameterSortHelper> GraphStyleList { get; }

        /// <summary>
        /// Changes each time a tile's chart style changes.
        /// </summary>
        public int GraphStyleValue
        {
            get => _graphStyleValue;
            // Set raises PropertyChanged only on a real change; the increment in
            // SortStatusParameters always gives one.
            private set => Set(ref _graphStyleValue, value);
        }

        /// <summary>
        /// The readings a tile can show, filled by CreateValueItemList.
        /// </summary>
        public ObservableCollection<ParameterValueViewModel> ParamaParameterValueViewModels { get; } = new ObservableCollection<ParameterValueViewModel>();

        public string DeviceName
        {
            get => _deviceName;
            private set => Set(ref _deviceName, value);
        }

        /// <summary>
        /// StatusDisconnected while no drive answers.
        /// </summary>
        public string ConnectionStatus
        {
            get => _connectionStatus;
            private set => Set(ref _connectionStatus, value);
        }

        public string StatusMessage
        {
            get => _statusMessage;
            private set => Set(ref _statusMessage, value);
        }

        public string ActiveSetup
        {
            get => _activeSetup;
            private set => Set(ref _activeSetup, value);
        }

        public string EditSetup
        {
            get => _editSetup;
            private set => Set(ref _editSetup, value);
        }

        /// <summary>
        /// The control mode: ModeOff, ModeAuto, ModeHandsOn or ModeUnknown.
        /// </summary>
        public string Mode
        {
            get => _mode;
            private set => Set(ref _mode, value);
        }

        public bool IsModeOff
        {
            get => _isModeOff;
            private set => Set(ref _isModeOff, value);
        }

        public bool IsModeAutoOn
        {
            get => _isModeAutoOn;
            private set => Set(ref _isModeAutoOn, value);
        }

        public bool IsModeHandsOn
        {
            get => _isModeHandsOn;
            private set => Set(ref _isModeHandsOn, value);
        }

        public bool IsModeButtonsVisible
        {
            get => _isModeButtonsVisible;
            private set => Set(ref _isModeButtonsVisible, value);
        }

        public bool IsMotorClockWise
        {
            get => _isMotorClockWise;
            private set => Set(ref _isMotorClockWise, value);
        }

        public bool IsAlarmActive
        {
            get => _isAlarmActive;
            private set => Set(ref _isAlarmActive, value);
        }

        public bool IsWarningActive
        {
            get => _isWarningActive;
            private set => Set(ref _isWarningActive, value);
        }

        public RelayCommand ShowModeButtonsCommand { get; }

        public RelayCommand HideModeButtonsCommand { get; }

        public RelayCommand SetModeOffCommand { get; }

        public RelayCommand SetModeAutoOnCommand { get; }

        public RelayCommand SetModeHandsOnCommand { get; }

        /// <summary>
        /// Opens the active alarms.
        /// </summary>
        public RelayCommand NavigateAlarmListCommand { get; }

        public IList<IStatusParameterSortHelper> GetGraphList()
        {
            // Returns the live list, not a copy. Changes a caller makes to an entry reach
            // GraphStyleList but are saved only when SortStatusParameters next stores the list.
            return GraphStyleList;
        }

        /// <summary>
        /// Splits a shown value into unit and number: "50.0 Hz" gives ("Hz", "50.0").
        /// </summary>
        public (string unit, string value) ParseValues(string rawValue)
        {
            return _parser.ParseValueAndUnit(rawValue);
        }

        /// <summary>
        /// Reads the drive's status and follows its changes until PauseAsync.
        /// </summary>
        public override async Task ResumeAsync()
        {
            // Work from an earlier resume is cancelled first, and the new token is captured once
            // so every read below uses it.
            CancelPendingWork();
            var token = CancellationToken;
            // Detaches any previously followed device before attaching again, so a second resume
            // without a pause does not add each handler twice.
            StopListening();

            var device = Device;
            if (device == null)
            {
                ConnectionStatus = StatusDisconnected;
                return;
            }

            // Events are attached before the first read, so a change raised while reading is still
            // handled.
            StartListening(device);
            try
            {
                await RunThinkingAsync(async () =>
                {
                    DeviceName = await device.GetDeviceFCType(token);
                    // Values the device already holds are used as they are; only missing ones are
                    // fetched, the getters through Task.Run.
                    var parameters = device.StatusParameters ?? await Task.Run(device.GetStatusParameters, token);
                    var statusMessage = device.StatusMessage ?? await Task.Run(device.GetStatusMessage, token);
                    var activeSetup = device.ActiveSetup ?? await device.GetActiveSetupAsync(token);
                    var editSetup = device.EditSetup ?? await device.GetEditSetupAsync(token);
                    var mode = await device.GetDeviceModeLabelAsync(token);

                    // Results are applied together only after every read has finished, so a
                    // failing read leaves all previously shown values in place.
                    _statusParameters = parameters;
                    ShowStatusValues(parameters, device.StatusParameterValues);
                    StatusMessage = statusMessage;
                    ActiveSetup = activeSetup;
                    EditSetup = editSetup;
                    // Any direction other than Reverse is shown as clockwise.
                    IsMotorClockWise = device.MotorRotationDirection != MotorDirection.Reverse;
                    ShowMode(mode);
                    ShowAlertState(device);
                    ConnectionStatus = device.Status == DeviceStatus.Disconnected ? StatusDisconnected : AppResources.Status_Connected;
                });
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                // Cancellation ends quietly in the branch above; any other failure is only logged
                // and keeps the earlier values.
                _logger?.Warning("Reading the drive status failed", e);
            }
        }

        /// <summary>
        /// Stops following the drive.
        /// </summary>
        public override Task PauseAsync()
        {
            // Handlers are detached first, then outstanding reads are cancelled.
            StopListening();
            CancelPendingWork();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Fills ParamaParameterValueViewModels with the readings the tile at the position can
        /// show (the options of its display-line parameter). False when the drive offers none.
        /// </summary>
        public async Task<bool> CreateValueItemList(int position)
        {
            var device = Device;
            // Valid positions are 0 to 4, one per display line.
            if (device == null || position < 0 || position >= DisplayLineCount)
            {
                return false;
            }

            IDeviceParameter parameter = null;
            try
            {
                await RunThinkingAsync(async () =>
                {
                    // Position n maps to parameter 0-(20 + n): position 2 looks up "0-22".
                    parameter = await device.FindParameterAsync($"0-{FirstDisplayLineParameter + position}", CancellationToken);
                });
            }
            catch (Exception e)
            {
                _logger?.Warning("Reading the display line parameter failed", e);
                return false;
            }

            // Takes the options of a name/value parameter directly, otherwise those of its value.
            // A parameter that was not found gives null, and the method returns false.
            var options = (parameter as IDeviceNameValueParameter)?.ValueOptions ?? parameter?.Value?.ValueOptions;
            if (options == null || options.Count == 0)
            {
                return false;
            }

            // Stored only when options exist, so a lookup without options keeps the earlier
            // target.
            _tileParameter = parameter;
            // The list is rebuilt in option order, so a position in it is the contentIndex that
            // ChangeDeviceParameterAsync later receives.
            ParamaParameterValueViewModels.Clear();
            foreach (var option in options)
            {
                ParamaParameterValueViewModels.Add(new ParameterValueViewModel(option.Name, option.Value));
            }

            return true;
        }

        /// <summary>
        /// Writes the reading at contentIndex of ParamaParameterValueViewModels to the display-line
        /// parameter of the tile last given to CreateValueItemList.
        /// </summary>
        public async Task ChangeDeviceParameterAsync(int contentIndex)
        {
            var device = Device;
            var parameter = _tileParameter;
            // Nothing is written before CreateValueItemList has succeeded once, or when the index
            // lies outside the current list.
            if (device == null || parameter == null || contentIndex < 0 || contentIndex >= ParamaParameterValueViewModels.Count)
            {
                return;
            }

            // The option's value is sent as its string form.
            var value = ParamaParameterValueViewModels[contentIndex].Value.ToString();
            try
            {
                await RunThinkingAsync(() => device.SetParameterValueAsync(parameter, valueAsString: value));
            }
            catch (Exception e)
            {
                _logger?.Warning("Writing the display line parameter failed", e);
                // A failed write is logged and reported with a toast, but is not retried.
                _dialogService.ShowToastMessage(AppResources.Status_ParameterChangeFailed);
            }
        }

        /// <summary>
        /// Gives the tile at tilePosition the chart style and stores the styles. The tile's reading
        /// (contentIndex, -1 for none) is kept by the drive, see ChangeDeviceParameterAsync.
        /// </summary>
        public void SortStatusParameters(int tilePosition, int contentIndex, GraphStyle style)
        {
            // Negative positions are ignored.
            if (tilePosition < 0)
            {
                return;
            }

            // Pads the list so the position exists: position 7 on a list of five first adds three
            // default entries.
            AddMissingGraphStyles(tilePosition + 1);
            GraphStyleList[tilePosition].Style = style;
            // Each call saves the whole list, not only the changed entry.
            _localData.SetStatusGraphStyleNew(GraphStyleList, GraphStylesKey);
            // The counter's PropertyChanged is how screens learn that a tile's chart style
            // changed.
            GraphStyleValue++;
        }

        /// <summary>
        /// Called only from ResumeAsync, after StopListening has cleared the previous device.
        /// </summary>
        private void StartListening(IDevice device)
        {
            _listenedDevice = device;
            device.StatusParametersChanged += OnStatusParametersChanged;
            device.StatusParameterValuesChanged += OnStatusParameterValuesChanged;
            device.DeviceStateChanged += OnDeviceStateChanged;
            device.NewAlertDiscovered += OnNewAlertDiscovered;
            device.DriveDisconnected += OnDriveDisconnected;
        }

        private void StopListening()
        {
            var device = _listenedDevice;
            // The field is cleared before detaching, so a second call finds nothing and returns.
            _listenedDevice = null;
            if (device == null)
            {
                return;
            }

            device.StatusParametersChanged -= OnStatusParametersChanged;
            device.StatusParameterValuesChanged -= OnStatusParameterValuesChanged;
            device.DeviceStateChanged -= OnDeviceStateChanged;
            device.NewAlertDiscovered -= OnNewAlertDiscovered;
            device.DriveDisconnected -= OnDriveDisconnected;
        }

        private void OnStatusParametersChanged(object sender, IList<IDeviceParameter> parameters)
        {
            // Only stores the new list; the tiles change with the next values event.
            _uiThreadInvoker.InvokeOnUiThread(() => _statusParameters = parameters);
        }

        private void OnStatusParameterValuesChanged(object sender, IList<string> values)
        {
            // The sender is taken as the device. Its message, setups and direction are read when
            // the posted action runs on the UI thread, not when the event fired.
            var device = (IDevice)sender;
            _uiThreadInvoker.InvokeOnUiThread(() =>
            {
                // Falls back to the device's own list while no list has been stored yet.
                ShowStatusValues(_statusParameters ?? device.StatusParameters, values);
                StatusMessage = device.StatusMessage;
                ActiveSetup = device.ActiveSetup;
                EditSetup = device.EditSetup;
                IsMotorClockWise = device.MotorRotationDirection != MotorDirection.Reverse;
                // Any values event is taken as a sign that the drive is connected.
                ConnectionStatus = AppResources.Status_Connected;
            });
        }

        /// <summary>
        /// Alarm and alert changes refresh the flags, status changes refresh the connection text,
        /// and control and mode changes read the mode again. Other change types are ignored.
        /// </summary>
        private async void OnDeviceStateChanged(object sender, DeviceStateEventArgs e)
        {
            var device = (IDevice)sender;
            switch (e.Type)
            {
                case DeviceStateEventArgs.ChangeType.AlarmState:
                case DeviceStateEventArgs.ChangeType.AlertState:
                    _uiThreadInvoker.InvokeOnUiThread(() => ShowAlertState(device));
                    break;

                case DeviceStateEventArgs.ChangeType.StatusState:
                    _uiThreadInvoker.InvokeOnUiThread(() =>
                        ConnectionStatus = device.Status == DeviceStatus.Disconnected ? StatusDisconnected : AppResources.Status_Connected);
                    break;

                case DeviceStateEventArgs.ChangeType.ControlState:
                case DeviceStateEventArgs.ChangeType.Mode:
                    try
                    {
                        // The mode is read before posting; only ShowMode runs through the invoker.
                        // A failed read is logged, so this async void handler lets no exception
                        // escape.
                        var mode = await device.GetDeviceModeLabelAsync(CancellationToken);
                        _uiThreadInvoker.InvokeOnUiThread(() => ShowMode(mode));
                    }
                    catch (Exception exception)
                    {
                        _logger?.Warning("Reading the drive mode failed", exception);
                    }
                    break;
            }
        }

        /// <summary>
        /// Notifies each alert not reported since the drive last had none, and vibrates when
        /// allowed.
        /// </summary>
        private void OnNewAlertDiscovered(object sender, IList<IDeviceAlarm> alerts)
        {
            _uiThreadInvoker.InvokeOnUiThread(() =>
            {
                // An alert is new when its identifier is not in the set. The set is then replaced
                // by the current list, not merged. Example: with {A} stored, the list [A, B]
                // notifies B and stores {A, B}; the list [B] stores {B}; a later [A, B] notifies A
                // again.
                var newAlerts = alerts.Where(alert => !_reportedAlerts.Contains(alert.Identifier)).ToList();
                _reportedAlerts = new HashSet<string>(alerts.Select(alert => alert.Identifier));
                foreach (var alert in newAlerts)
                {
                    _platformFeatures.ShowAlertNotification(alert);
                }

                // One vibration per batch, however many alerts are new, and only when the setting
                // allows vibrations.
                if (newAlerts.Count > 0 && _settings.GetAllowVibrations())
                {
                    _platformFeatures.VibrateDevice();
                }
            });
        }

        private void OnDriveDisconnected(object sender, EventArgs e)
        {
            // Only the connection text changes; tiles and flags keep their last values.
            _uiThreadInvoker.InvokeOnUiThread(() => ConnectionStatus = StatusDisconnected);
        }

        private void ShowAlertState(IDevice device)
        {
            IsAlarmActive = device.HasActiveAlarm;
            IsWarningActive = device.HasActiveWarning;
            // With nothing active, the reported set is emptied so every later alert counts as new.
            if (!IsAlarmActive && !IsWarningActive)
            {
                _reportedAlerts.Clear();
            }
        }

        /// <summary>
        /// Replaces the tiles' contents in place; values are index-aligned with the parameters
        /// (the parameters' own values are used when the drive gave none).
        /// </summary>
        private void ShowStatusValues(IList<IDeviceParameter> parameters, IList<string> values)
        {
            if (parameters == null)
            {
                return;
            }

            // Values are used only when their count matches the parameters; otherwise every tile
            // uses its parameter's own value string. Example: four parameters and three values
            // give four tiles showing the parameters' values.
            var alignedValues = values != null && values.Count == parameters.Count ? values : null;
            var accessors = parameters
                .Select((parameter, i) => new ParameterAccessor(parameter, alignedValues != null ? alignedValues[i] : parameter?.Value?.ValueAsString))
                .ToList();

            // Every tile gets a style entry before it is shown.
            AddMissingGraphStyles(accessors.Count);
            // Existing items are replaced, extra ones appended and surplus ones removed from the
            // end, so the collection object screens hold stays the same.
            for (var i = 0; i < accessors.Count; i++)
            {
                if (i < Parameters.Count)
                {
                    Parameters[i] = accessors[i];
                }
                else
                {
                    Parameters.Add(accessors[i]);
                }
            }

            while (Parameters.Count > accessors.Count)
            {
                Parameters.RemoveAt(Parameters.Count - 1);
            }

            // Raised in addition to the collection's own events, as the summary of Parameters
            // describes.
            RaisePropertyChanged(nameof(Parameters));
        }

        /// <summary>
        /// Stop is Off; Jog (start without hand-on) and remote control are Auto on; Fwd (start
        /// hand-on) and local hand-on are Hand on.
        /// </summary>
        private void ShowMode(DeviceMode mode)
        {
            switch (mode)
            {
                case DeviceMode.StopMode:
                case DeviceMode.Local:
                    Mode = ModeOff;
                    break;

                case DeviceMode.JogMode:
                case DeviceMode.Remote:
                case DeviceMode.LCPRemoteMode:
                    Mode = ModeAuto;
                    break;

                case DeviceMode.FwdMode:
                case DeviceMode.LocalHandOn:
                    Mode = ModeHandsOn;
                    break;

                default:
                    Mode = ModeUnknown;
                    break;
            }

            // The flags follow the shown label, so at most one is true; ModeUnknown leaves all
            // three false.
            IsModeOff = Mode == ModeOff;
            IsModeAutoOn = Mode == ModeAuto;
            IsModeHandsOn = Mode == ModeHandsOn;
        }

        /// <summary>
        /// Only grows the list, never shrinks it. New entries carry the default GraphStyle.
        /// </summary>
        private void AddMissingGraphStyles(int count)
        {
            while (GraphStyleList.Count < count)
            {
                GraphStyleList.Add(new StatusParameterSortHelper());
            }
        }

        private void ShowModeButtons()
        {
            IsModeButtonsVisible = true;
        }

        private void HideModeButtons()
        {
            IsModeButtonsVisible = false;
        }

        private void NavigateAlarmList()
        {
            _navigation.NavigateTo(WlcpNavigationService.PageKeys.ActiveAlarms);
        }

        /// <summary>
        /// Off requests StopMode, Auto on requests JogMode and Hand on requests FwdMode; ShowMode
        /// maps these back to the same labels.
        /// </summary>
        private async void SetModeOff()
        {
            await ChangeModeAsync(DeviceMode.StopMode);
        }

        private async void SetModeAutoOn()
        {
            await ChangeModeAsync(DeviceMode.JogMode);
        }

        private async void SetModeHandsOn()
        {
            await ChangeModeAsync(DeviceMode.FwdMode);
        }

        /// <summary>
        /// Sets the drive's mode. Modes that may start the motor are confirmed first; hand-on opens
        /// the motor speed page, and leaving hand-on there returns to the status page.
        /// </summary>
        private async Task ChangeModeAsync(DeviceMode mode)
        {
            var device = Device;
            if (device == null)
            {
                return;
            }

            // StopMode needs no confirmation; every other mode goes ahead only after the dialog
            // returns true.
            if (mode != DeviceMode.StopMode
                && !await _dialogService.ShowDeviceModeChangeConfirmationDialogAsync(AppResources.Status_ModeChangeTitle,
                    AppResources.Status_ModeChangeMessage, AppResources.General_Cancel, AppResources.General_Continue))
            {
                return;
            }

            try
            {
                var changed = false;
                // A false result from the drive and a thrown error both end in the same toast;
                // only the error is logged.
                await RunThinkingAsync(async () => changed = await device.SetModeAsync(mode));
                if (!changed)
                {
                    _dialogService.ShowToastMessage(AppResources.Status_ModeChangeFailed);
                    return;
                }

                // The label is set from the requested mode at once, without waiting for the
                // drive's mode event.
                ShowMode(mode);
            }
            catch (Exception e)
            {
                _logger?.Warning("Changing the drive mode failed", e);
                _dialogService.ShowToastMessage(AppResources.Status_ModeChangeFailed);
                return;
            }

            // Navigation happens only after a successful change.
            if (mode == DeviceMode.FwdMode)
            {
                _navigation.NavigateTo(WlcpNavigationService.PageKeys.MotorSpeed);
            }
            else if (_navigation.CurrentPageKey == WlcpNavigationService.PageKeys.MotorSpeed.ToString())
            {
                _navigation.NavigateTo(WlcpNavigationService.PageKeys.Status);
            }
        }
    }
}
