using OxyPlot;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Graphing
{
    /// <summary>
    /// Makes the plot of a value over time.
    /// </summary>
    public interface IOxyGrapherFactory
    {
        /// <summary>
        /// A plot with a time axis, a value axis in the unit and one line.
        /// </summary>
        PlotModel Create(string title, string unit);

        /// <summary>
        /// The sample as a point: seconds since the start, and the value; null when the value is
        /// not a number.
        /// </summary>
        DataPoint? ToDataPoint(ITimeValuePair sample, long start);
    }
}
