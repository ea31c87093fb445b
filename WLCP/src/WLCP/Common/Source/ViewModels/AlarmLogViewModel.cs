/*
 * Loads the connected drive's alarm log each time the screen resumes and sorts it by each alarm's
 * Index into SortedList. A pause cancels a load that is still running. A selected alarm goes as
 * the navigation parameter to the details page, where AlarmParameterListViewModel.ResumeAsync
 * reads it. Sharing sends whatever SortedList holds at that moment. A failed load or share is only
 * logged, and a cancelled load is ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Logger;
using WLCP.Core.Platform_features;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Alarm log screen: the drive's alarm log in log order, shared as one message; an alarm opens
    /// its details.
    /// </summary>
    public class AlarmLogViewModel : WlcpViewModelBase
    {
        private readonly IWlcpNavigation _navigation;
        private readonly IPlatformFeatures _platformFeatures;
        private readonly ILogger _logger;

        public AlarmLogViewModel(IDeviceConnection deviceConnection, IWlcpNavigation navigation, IPlatformFeatures platformFeatures,
            ILogger logger) : base(deviceConnection)
        {
            _navigation = navigation;
            _platformFeatures = platformFeatures;
            _logger = logger;
            Title = AppResources.Alarm_LogTitle;
            AlarmSelectedCommand = new RelayCommand<IDeviceAlarm>(SelectAlarm);
        }

        public string ShareText => AppResources.Alarm_Share;

        /// <summary>
        /// The log, by log index. The collection stays the same object (the screen keeps it); a
        /// PropertyChanged of SortedList tells that it was reloaded.
        /// </summary>
        public ObservableCollection<IDeviceAlarm> SortedList { get; } = new ObservableCollection<IDeviceAlarm>();

        /// <summary>
        /// Opens the details of the alarm.
        /// </summary>
        public RelayCommand<IDeviceAlarm> AlarmSelectedCommand { get; }

        public override async Task ResumeAsync()
        {
            // This runs before CancellationToken is read, so the token taken on the next line
            // belongs to this load and not to work left from an earlier resume.
            CancelPendingWork();
            var token = CancellationToken;
            var device = Device;
            if (device == null)
            {
                // With no drive connected, the list keeps whatever it showed before.
                return;
            }

            try
            {
                IList<IDeviceAlarm> log = null;
                await RunThinkingAsync(async () => log = await device.GetAlarmLogAsync(token));
                // The list is cleared only after the read has returned, so a failed or cancelled
                // read leaves the previous list on screen.
                SortedList.Clear();
                // A null log counts as empty. OrderBy is stable: indexes 3, 1, 2 show as 1, 2, 3,
                // and equal indexes keep the drive's order.
                foreach (var alarm in (log ?? new List<IDeviceAlarm>()).OrderBy(alarm => alarm.Index))
                {
                    SortedList.Add(alarm);
                }

                // The collection object never changes, so this tells the screen that its contents
                // were reloaded.
                RaisePropertyChanged(nameof(SortedList));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                _logger?.Warning("Reading the alarm log failed", e);
            }
        }

        public override Task PauseAsync()
        {
            CancelPendingWork();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shares the whole log.
        /// </summary>
        public async void SendAlarmItemSelect()
        {
            try
            {
                // ToList sends a copy of the list as it is now. The method is async void, so a
                // failure is caught here because no caller can observe it.
                await _platformFeatures.SendAlarmLogList(SortedList.ToList());
            }
            catch (Exception e)
            {
                _logger?.Warning("Sharing the alarm log failed", e);
            }
        }

        private void SelectAlarm(IDeviceAlarm alarm)
        {
            // A null selection is ignored.
            if (alarm != null)
            {
                _navigation.NavigateTo(WlcpNavigationService.PageKeys.AlarmDetails, alarm);
            }
        }
    }
}
