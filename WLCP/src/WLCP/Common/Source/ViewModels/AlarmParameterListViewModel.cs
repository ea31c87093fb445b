using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Logger;
using WLCP.Core.Platform_features;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Alarm details screen: the values the drive recorded with one alarm, shared as one message.
    /// </summary>
    public class AlarmParameterListViewModel : WlcpViewModelBase
    {
        private readonly IPlatformFeatures _platformFeatures;
        private readonly ILogger _logger;
        private IList<IDeviceAlarmParameter> _parameters = new List<IDeviceAlarmParameter>();

        public AlarmParameterListViewModel(IDeviceConnection deviceConnection, IPlatformFeatures platformFeatures, ILogger logger)
            : base(deviceConnection)
        {
            _platformFeatures = platformFeatures;
            _logger = logger;
        }

        public string ShareText => AppResources.Alarm_Share;

        /// <summary>
        /// The alarm's values. The collection stays the same object (the screen keeps it); a
        /// PropertyChanged of AlarmParameters tells that it was reloaded.
        /// </summary>
        public ObservableCollection<AlarmParameterAccessor> AlarmParameters { get; } = new ObservableCollection<AlarmParameterAccessor>();

        /// <summary>
        /// Shows the alarm given as the navigation parameter (an IDeviceAlarm); another screen's
        /// return (no parameter) keeps the alarm shown.
        /// </summary>
        public async Task ResumeAsync(object navigationParameter)
        {
            CancelPendingWork();
            var token = CancellationToken;
            var device = Device;
            if (!(navigationParameter is IDeviceAlarm alarm) || device == null)
            {
                return;
            }

            Title = $"{alarm.Identifier} - {alarm.Name}";
            try
            {
                IList<IDeviceAlarmParameter> parameters = null;
                await RunThinkingAsync(async () => parameters = await device.GetAlarmParametersAsync(alarm, token));
                _parameters = parameters ?? new List<IDeviceAlarmParameter>();
                AlarmParameters.Clear();
                foreach (var parameter in _parameters)
                {
                    AlarmParameters.Add(new AlarmParameterAccessor(parameter));
                }

                RaisePropertyChanged(nameof(AlarmParameters));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                _logger?.Warning("Reading the alarm details failed", e);
            }
        }

        public override Task PauseAsync()
        {
            CancelPendingWork();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shares the alarm's values.
        /// </summary>
        public void ShareAlarm()
        {
            _platformFeatures.SendSingleAlarm(_parameters);
        }
    }
}
