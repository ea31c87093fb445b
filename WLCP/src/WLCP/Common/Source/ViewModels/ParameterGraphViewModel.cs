/*
 * Plots a parameter's live values. On resume any earlier listening is stopped, a fresh plot model
 * from the grapher factory is shown, and the current device is asked to send samples to one stored
 * callback. Each batch is moved onto the UI thread, turned into points measured from the first
 * sample's time offset, appended to the model's first series, and then redrawn. Pausing stops
 * listening on the device that started it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OxyPlot;
using OxyPlot.Series;
using WLCP.Common.Source.Helpers.Device;
using WLCP.Common.Source.Helpers.Views.Graphing;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Timers;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Graph of a parameter's value over time: the drive sends samples while the screen shows.
    /// </summary>
    public class ParameterGraphViewModel : WlcpViewModelBase
    {
        private readonly IOxyGrapherFactory _grapherFactory;
        private readonly IUiThreadInvoker _uiThreadInvoker;
        /// <summary>
        /// Made once in the constructor, so starting and stopping listening hand over the same
        /// delegate instance.
        /// </summary>
        private readonly TimeValuePairsUpdate _listener;
        /// <summary>
        /// The device that listening was started on. It is null while not listening, which also
        /// makes late batches be dropped.
        /// </summary>
        private IDevice _listeningDevice;
        private LineSeries _series;
        private long? _start;
        private string _parameterName;
        private PlotModel _plotModel;

        public ParameterGraphViewModel(IDeviceConnection deviceConnection, IOxyGrapherFactory grapherFactory, IUiThreadInvoker uiThreadInvoker)
            : base(deviceConnection)
        {
            _grapherFactory = grapherFactory;
            _uiThreadInvoker = uiThreadInvoker;
            _listener = ValuesReceived;
        }

        public string ParameterName
        {
            get => _parameterName;
            private set => Set(ref _parameterName, value);
        }

        public PlotModel PlotModel
        {
            get => _plotModel;
            private set => Set(ref _plotModel, value);
        }

        /// <summary>
        /// Starts the graph of the parameter given to the screen (the parameter, or its list row).
        /// </summary>
        public async Task ResumeAsync(object navigationParameter)
        {
            var parameter = navigationParameter as IDeviceParameter ?? (navigationParameter as ParameterTypeConverter)?.Parameter;
            if (parameter == null)
            {
                return;
            }

            // Stopping first ensures that only one listening is active before the series and start
            // time are replaced.
            await StopAsync();
            ParameterName = parameter.Name;
            PlotModel = _grapherFactory.Create(parameter.Name, parameter.Unit);
            // Points go into the first series of the model the factory made, which is cast to
            // LineSeries.
            _series = (LineSeries)PlotModel.Series[0];
            // A new graph measures time again from its own first sample.
            _start = null;
            _listeningDevice = Device;
            await _listeningDevice.StartListeningForValuesAsync(parameter, _listener);
        }

        public override Task PauseAsync()
        {
            return StopAsync();
        }

        private async Task StopAsync()
        {
            var device = _listeningDevice;
            // The field is cleared before the await, so batches that arrive while the device stops
            // are already ignored.
            _listeningDevice = null;
            if (device != null)
            {
                await device.StopListeningForValuesAsync(_listener);
            }
        }

        private void ValuesReceived(IList<ITimeValuePair> values)
        {
            _uiThreadInvoker.InvokeOnUiThread(() =>
            {
                if (_listeningDevice == null || values.Count == 0)
                {
                    return;
                }

                // Set only from the first non-empty batch. With first offsets of 1000 and 1200,
                // _start stays 1000, and every later batch passes 1000 as the start.
                _start = _start ?? values[0].TimeOffset;
                // ToDataPoint can give no point for a sample, and such samples are left out.
                foreach (var point in values.Select(value => _grapherFactory.ToDataPoint(value, _start.Value)).Where(point => point.HasValue))
                {
                    _series.Points.Add(point.Value);
                }

                PlotModel.InvalidatePlot(true);
            });
        }
    }
}
