/*
 * Status screen that lists parameters from the StatusViewModel through an ObservableAdapter over
 * its Parameters collection, filling rows of the ListViewParametersTile layout in SetupViewHolder.
 * OnCreate builds the adapter and binds the loading bar, title and list to the view model. It also
 * switches the view model to auto-on mode when none of the off, auto-on or hands-on modes is set.
 * OnResume and OnPause only pass the lifecycle on to ResumeAsync and PauseAsync.
 */
using Android.App;
using Android.Widget;
using WLCP.Android.Util;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;
using WLCP.Common.Source.ViewModels.interfaces;
using ListViewItem = WLCP.Common.Source.ViewModels.interfaces.IParameterViewModel;
using WLCP.Android.Converters;
using Android.OS;
using System;

namespace WLCP.Android.UI
{
    [Activity(Label = "StatusActivityOld")]
    public class StatusActivityOld : SideMenuActivityBase
    {
        #region ViewModel

        private StatusViewModel _statusVm;
        private StatusViewModel StatusVm
        {
            // The view model is taken from ViewModelLocator on first read and cached, so the
            // adapter, bindings and lifecycle calls share one instance.
            get { return _statusVm ?? (_statusVm = ViewModelLocator.Current.Status); }
        }

        #endregion

        #region Views

        private ListView _paramListView;
        private ListView ParamListView
        {
            // The view is looked up after SetContentView and cached; a null result is not kept, so
            // the next read searches again.
            get { return _paramListView ?? (_paramListView = FindViewById<ListView>(Resource.Id.paramListView)); }
        }

        #endregion

        #region Bindings

        private Binding _adapterBinding;
        private Binding _titleBinding;

        #endregion

        #region Adapter

        private ObservableAdapter<ParameterAccessor> _paramListAdapter;

        #endregion

        #region Logger

        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(nameof(StatusActivity), true);

        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The logger factory may be null, giving a null logger, so it is called here with
            // a null check.
            _logger?.Debug("OnCreate");

            // Create your application here
            SetContentView(Resource.Layout.Status);

            // Each row is inflated from ListViewParametersTile and filled by SetupViewHolder.
            GenericUpdateTemplate<ParameterAccessor> updateTemplate =
                new GenericUpdateTemplate<ParameterAccessor>(SetupViewHolder, Resource.Layout.ListViewParametersTile, this);

            // setup the observable adapter for this listView
            _paramListAdapter = StatusVm.Parameters.GetAdapter(updateTemplate.UpdateTemplate);

            ParamListView.Adapter = _paramListAdapter;
            
            // For example, if all three mode flags are false the command selects auto-on; if any
            // one of them is true the current mode is kept.
            if (!StatusVm.IsModeOff 
                && !StatusVm.IsModeAutoOn
                && !StatusVm.IsModeHandsOn)
            {
                StatusVm.SetModeAutoOnCommand.Execute(null);
            }

            // This is called after the adapter is created, because the adapter binding calls
            // NotifyDataSetChanged on _paramListAdapter.
            BindData();

            ShowFloatingButton(true);
            ShowGeneralStatusBar(false);
        }

        private void BindData()
        {
            // BooleanToVisibilityConverter turns IsThinking into the loading bar's Visibility.
            ProgressBarBinding = this.SetBinding(() => StatusVm.IsThinking, () => LoadingBar.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            // TitleTextView.Text follows Title directly, with no special handling of an empty
            // title.
            _titleBinding = this.SetBinding(() => StatusVm.Title, () => TitleTextView.Text);

            // Replacing the Parameters collection makes the adapter redraw its rows.
            _adapterBinding = this.SetBinding(() => StatusVm.Parameters)
                .WhenSourceChanges(() => _paramListAdapter.NotifyDataSetChanged());
        }

        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug("OnResume");

            // OnResume returns to Android at this await, and the view model's resume work
            // continues afterwards.
            await StatusVm.ResumeAsync();
        }

        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug("OnPause");

            await StatusVm.PauseAsync();
        }

        /// <summary>
        /// Setup each holder for view
        /// </summary>
        /// <param name="item"></param>
        /// <param name="holder"></param>
        public void SetupViewHolder(IParameterViewModel item, GenericUpdateTemplate<ParameterAccessor>.ViewHolder holder)
        {
            // Identifier, name and value are copied straight from the item; unlike the parameter
            // list screen, no divider or visibility is changed here.
            holder.Identifier.Text = item.Identifier;
            holder.Name.Text = item.Name;
            holder.Value.Text = item.Value;
        }
    }
}
