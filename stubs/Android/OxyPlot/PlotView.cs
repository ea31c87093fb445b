// Stands in for OxyPlot.Xamarin.Android.PlotView of the OxyPlot Xamarin.Android package: it holds its PlotModel, nothing is drawn.
using Android.Content;
using Android.Views;

namespace OxyPlot.Xamarin.Android
{
    /// <summary>Shows a plot model.</summary>
    public class PlotView : View
    {
        public PlotView(Context context) : base(context)
        {
        }

        public PlotModel Model { get; set; }
    }
}
