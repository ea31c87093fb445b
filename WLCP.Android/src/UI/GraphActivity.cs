/*
 * Shows one parameter's graph. OnCreate loads the plot layout, shows the floating button and binds
 * the view model's parameter name to the title text. Each resume takes the parameter stored for
 * this intent, lets the view model resume with it, then gives the view model's plot model to the
 * plot view. Pause clears that model before pausing the view model.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using OxyPlot;
using OxyPlot.Xamarin.Android;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;
using Color = Android.Graphics.Color;
using Extensions = GalaSoft.MvvmLight.Helpers.Extensions;

namespace WLCP.Android.UI
{
    [Activity(Label = "GraphActivity", Icon = "@drawable/icon")]
    public class GraphActivity : SideMenuActivityBase
    {
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(typeof(GraphActivity).Name, true);

        private PlotView _plotView;

        private PlotView MyPlotView => _plotView ?? (_plotView = FindViewById<PlotView>(Resource.Id.MyPlot));

        private ParameterGraphViewModel _paramGraphVm;

        private ParameterGraphViewModel ParamGraphVm =>
            _paramGraphVm ?? (_paramGraphVm = ViewModelLocator.Current.GraphParameter);

        private Binding _titleTextBinding;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Android.Resource.Layout.PlotScreen);
            ShowFloatingButton(true);
            BindData();
        }

        private void BindData()
        {
            // One-way binding from ParameterName to the title text, kept in a field so the binding
            // object stays referenced while the activity lives.
            _titleTextBinding = this.SetBinding(() => ParamGraphVm.ParameterName, () => TitleTextView.Text);
        }

        protected override async void OnResume()
        {
            base.OnResume();
            // The graph page's parameter arrives once through the navigation service.
            object parameter = ((Adapter.Views.WlcpAndroidNavigationService)ViewModelLocator.Current.Navigation).GetAndRemoveParameter(Intent);
            await ParamGraphVm.ResumeAsync(parameter);
            // Assigned only after ResumeAsync finishes, so the view shows the plot model as the
            // view model left it for this parameter.
            MyPlotView.Model = ParamGraphVm.PlotModel;
        }

        protected override async void OnPause()
        {
            base.OnPause();
            // Detaches the model from the view first, so the view no longer draws it while the
            // view model pauses.
            MyPlotView.Model = null;
            await ParamGraphVm.PauseAsync();
        }
    }
}
