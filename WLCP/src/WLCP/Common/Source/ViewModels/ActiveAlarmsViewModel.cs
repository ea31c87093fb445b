using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Logger;
using WLCP.Core.Timers;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Active alarms screen: the drive's active alarms and warnings, which follow the drive's
    /// alarm state while the screen shows, and the reset of the drive's faults.
    /// </summary>
    public class ActiveAlarmsViewModel : WlcpViewModelBase
    {
        private readonly IUiThreadInvoker _uiThreadInvoker;
        private readonly IWlcpDialogService _dialogService;
        private readonly ILogger _logger;
        private IDevice _listenedDevice;

        public ActiveAlarmsViewModel(IDeviceConnection deviceConnection, IUiThreadInvoker uiThreadInvoker, IWlcpDialogService dialogService,
            ILogger logger) : base(deviceConnection)
        {
            _uiThreadInvoker = uiThreadInvoker;
            _dialogService = dialogService;
            _logger = logger;
            Title = AppResources.Alarm_ActiveAlarmsTitle;
            ResetAlarmsCommand = new RelayCommand(ResetAlarms);
        }

        public string ResetText => AppResources.Alarm_Reset;

        /// <summary>
        /// Shown for alarms of no type.
        /// </summary>
        public string AlarmTypeText => AppResources.Alarm_TypeText;

        /// <summary>
        /// The active alarms. The collection stays the same object (the screen keeps it); a
        /// PropertyChanged of ActiveAlarms tells that it was reloaded.
        /// </summary>
        public ObservableCollection<ActiveAlarmModel> ActiveAlarms { get; } = new ObservableCollection<ActiveAlarmModel>();

        /// <summary>
        /// Resets the drive's faults, then shows what stays active.
        /// </summary>
        public RelayCommand ResetAlarmsCommand { get; }

        public override async Task ResumeAsync()
        {
            CancelPendingWork();
            StopListening();
            var device = Device;
            if (device == null)
            {
                ShowAlarms(null);
                return;
            }

            _listenedDevice = device;
            device.DeviceStateChanged += OnDeviceStateChanged;
            await LoadAsync(device);
        }

        public override Task PauseAsync()
        {
            StopListening();
            CancelPendingWork();
            return Task.CompletedTask;
        }

        private void StopListening()
        {
            if (_listenedDevice != null)
            {
                _listenedDevice.DeviceStateChanged -= OnDeviceStateChanged;
                _listenedDevice = null;
            }
        }

        private void OnDeviceStateChanged(object sender, DeviceStateEventArgs e)
        {
            if (e.Type == DeviceStateEventArgs.ChangeType.AlarmState || e.Type == DeviceStateEventArgs.ChangeType.AlertState)
            {
                _uiThreadInvoker.InvokeOnUiThread(async () => await LoadAsync((IDevice)sender));
            }
        }

        /// <summary>
        /// A drive that reports neither an alarm nor a warning has no active alarms; otherwise
        /// the list is read from it.
        /// </summary>
        private async Task LoadAsync(IDevice device)
        {
            var token = CancellationToken;
            try
            {
                IList<IDeviceAlarm> alarms = null;
                if (device.HasActiveAlarm || device.HasActiveWarning)
                {
                    await RunThinkingAsync(async () => alarms = await device.GetActiveAlarmsAsync(token));
                }

                ShowAlarms(alarms);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                _logger?.Warning("Reading the active alarms failed", e);
            }
        }

        private void ShowAlarms(IList<IDeviceAlarm> alarms)
        {
            ActiveAlarms.Clear();
            foreach (var alarm in alarms ?? new List<IDeviceAlarm>())
            {
                ActiveAlarms.Add(new ActiveAlarmModel(alarm));
            }

            RaisePropertyChanged(nameof(ActiveAlarms));
        }

        private async void ResetAlarms()
        {
            var device = Device;
            if (device == null)
            {
                return;
            }

            try
            {
                await RunThinkingAsync(device.ResetAsync);
            }
            catch (Exception e)
            {
                _logger?.Warning("Resetting the alarms failed", e);
                _dialogService.ShowToastMessage(AppResources.Alarm_ResetFailed);
            }

            await LoadAsync(device);
        }
    }
}
