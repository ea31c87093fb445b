/*
 * Builds the plot used to graph a sampled value, with one line series and two linear axes. It also
 * turns each text sample into a point measured in seconds from the first sample.
 */
using System.Globalization;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using WLCP.Common.Resources;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Graphing
{
    public class OxyGrapherFactory : IOxyGrapherFactory
    {
        public PlotModel Create(string title, string unit)
        {
            var model = new PlotModel { Title = title };
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Title = AppResources.Graph_Time });
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Title = unit });
            model.Series.Add(new LineSeries());
            return model;
        }

        public DataPoint? ToDataPoint(ITimeValuePair sample, long start)
        {
            // The current culture is tried before the invariant one. On a comma culture, "1,5"
            // reads as 1.5 here, and "1.5" fails there and then reads as 1.5 invariantly.
            if (!double.TryParse(sample.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out var value)
                && !double.TryParse(sample.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return null;
            }

            // Offsets are in milliseconds. For example, an offset of 12500 with a start of 10000
            // gives x = 2.5 s.
            return new DataPoint((sample.TimeOffset - start) / 1000.0, value);
        }
    }
}
