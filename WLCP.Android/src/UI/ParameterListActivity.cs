/*
 * Shows a list that mixes parameter groups and parameters from the ParameterListViewModel supplied
 * by ViewModelLocator. An ObservableAdapter over its GroupsAndParameters collection draws the
 * rows, and SetupViewHolder fills each one. OnCreate sets the layout, builds the adapter, and
 * binds the loading bar, title and subtitle to the view model. OnResume attaches the click
 * handlers, hands the navigation parameter read from the Intent to ResumeAsync, and then sets the
 * wink button's visibility; OnPause detaches the handlers and calls PauseAsync. Row taps and the
 * wink button forward to commands on the view model.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using System;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Core.Logger;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces;
using ListViewItem = WLCP.Common.Source.ViewModels.interfaces.IParameterTypeConverter;

namespace WLCP.Android.UI
{
    [Activity(Label = "ParameterListActivity")]
    public class ParameterListActivity : SideMenuActivityBase
    {
        #region Views

        private ListView _paramListView;
        /// <summary>
        /// The view is looked up lazily and cached in _paramListView, so it needs the layout set by
        /// SetContentView; a null result is not kept, so the next read searches again.
        /// </summary>
        private ListView ParamListView
        {
            get { return _paramListView ?? (_paramListView = FindViewById<ListView>(Resource.Id.paramListView)); }
        }

        private ParameterListViewModel _paramListViewModel;
        /// <summary>
        /// The view model is taken from ViewModelLocator on first read and cached, so every member
        /// of this activity works on the same instance.
        /// </summary>
        private ParameterListViewModel ParamListVm
        {
            get
            {
                return _paramListViewModel ??
                       (_paramListViewModel = ViewModelLocator.Current.ParamList);
            }
        }

        #endregion

        #region ButtonViews

        private Button _blinkLedButton;
        /// <summary>
        /// This is found and cached like ParamListView. ShowWinkButton writes the backing field
        /// directly, so this property must have been read first; OnCreate does that when it sets
        /// the button text.
        /// </summary>
        private Button BlinkLedButton
        {
            get { return _blinkLedButton ?? (_blinkLedButton = FindViewById<Button>(Resource.Id.winkDaisyButton)); }
        }

        #endregion

        #region Bindings

        private Binding _adapterBinding;
        private Binding _titleBinding;
        private Binding _subTitleBinding;

        #endregion

        #region Logger

        /// <summary>
        /// This is null when ViewModelLocator has no LoggerFactory, which is why every logging call
        /// uses the null-conditional operator.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(nameof(ParameterListActivity), true);

        #endregion

        #region Adapter

        private ObservableAdapter<ListViewItem> _paramListAdapter;

        public const string Tag = "ParameterListActivity";

        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _logger?.Debug("OnCreate");

            // Create your application here
            SetContentView(Resource.Layout.ParameterListView);
            // The template inflates ListViewParametersTile for each row and calls SetupViewHolder
            // to fill it from that row's item.
            var updateTemplate =
                new GenericUpdateTemplate<ListViewItem>(SetupViewHolder, Resource.Layout.ListViewParametersTile, this);

            // setup the observable adapter for this listView
            _paramListAdapter = ParamListVm.GroupsAndParameters.GetAdapter(updateTemplate.UpdateTemplate);

            ParamListView.Adapter = _paramListAdapter;

            ShowFloatingButton(true);
            // BindData must run after _paramListAdapter is assigned, because the adapter binding's
            // callback calls NotifyDataSetChanged on it.
            BindData();

            BlinkLedButton.Text = ParamListVm.WinkButtonText;
        }

        private void ParameterSelectedCommandExecute(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes the adapter's DataSource, so the command receives the group or
            // parameter item shown in the tapped row.
            ParamListVm.ConverterSelectedCommand.Execute(_paramListAdapter.DataSource[e.Position]);
        }

        /// <summary>
        /// Binds the Data
        /// </summary>
        private void BindData()
        {
            // When GroupsAndParameters changes, the adapter is told to redraw its rows.
            _adapterBinding = this.SetBinding(() => ParamListVm.GroupsAndParameters)
                .WhenSourceChanges(() => _paramListAdapter.NotifyDataSetChanged());

            ProgressBarBinding = this.SetBinding(() => ParamListVm.IsThinking, () => LoadingBar.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _titleBinding = this.SetBinding(() => ParamListVm.Identifier)
                .WhenSourceChanges(() =>
                {
                    // A null or empty identifier hides the title view rather than showing blank
                    // text.
                    if (string.IsNullOrEmpty(ParamListVm.Identifier))
                    {
                        TitleTextView.Visibility = global::Android.Views.ViewStates.Gone;
                        return;
                    }

                    TitleTextView.Visibility = global::Android.Views.ViewStates.Visible;
                    TitleTextView.Text = ParamListVm.Identifier;
                });

            _subTitleBinding = this.SetBinding(() => ParamListVm.Title)
                .WhenSourceChanges(() =>
                {
                    // A null or empty title leaves the subtitle view untouched, so a subtitle
                    // shown earlier stays visible with its old text.
                    if (string.IsNullOrEmpty(ParamListVm.Title))
                    {
                        return;
                    }

                    SubTitleTextView.Visibility = global::Android.Views.ViewStates.Visible;
                    SubTitleTextView.Text = ParamListVm.Title;
                });
        }

        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug("OnResume");

            // Handlers are attached here and removed in OnPause, so each resume and pause cycle
            // leaves one subscription and no clicks are handled while paused.
            ParamListView.ItemClick += ParameterSelectedCommandExecute;
            BlinkLedButton.Click += BlinkLedCommandExecute;

            // The navigation service must be a WlcpAndroidNavigationService, or this cast throws
            // InvalidCastException.
            var intentParameter = ((WlcpAndroidNavigationService)ViewModelLocator.Current.Navigation).GetAndRemoveParameter(this.Intent);

            await ParamListVm.ResumeAsync(intentParameter);

            // This runs only after ResumeAsync completes, so the visibility reflects state loaded
            // during resume; Android already treats the activity as resumed by then.
            ShowWinkButton(ParamListVm.WinkButtonVisibility);
        }

        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug("OnPause");

            ParamListView.ItemClick -= ParameterSelectedCommandExecute;
            BlinkLedButton.Click -= BlinkLedCommandExecute;

            await ParamListVm.PauseAsync();
        }

        /// <summary>
        /// Setup each holder for view
        /// </summary>
        /// <param name="item"></param>
        /// <param name="holder"></param>
        public void SetupViewHolder(ListViewItem item, GenericUpdateTemplate<ListViewItem>.ViewHolder holder)
        {
            // set the visibility of last item divider to none
            holder.ListItemDivider.Visibility = holder.Position == ParamListVm.GroupsAndParameters.Count - 1
                ? global::Android.Views.ViewStates.Gone
                : global::Android.Views.ViewStates.Visible;

            // Group rows show the identifier and name from the group view model and hide the value
            // view; returning here skips the parameter branch.
            if (item.IsGroup)
            {
                holder.Identifier.Text = item.GetParameterGroupViewModel().Identifier;
                holder.Name.Text = item.GetParameterGroupViewModel().Name;
                holder.Value.Visibility = global::Android.Views.ViewStates.Gone;
                return;
            }

            // Only group rows hide the value view, so this path makes it visible again for a
            // recycled holder.
            holder.Value.Visibility = global::Android.Views.ViewStates.Visible;
            holder.Identifier.Text = item.GetParameterViewModel().Identifier;
            holder.Name.Text = item.GetParameterViewModel().Name;
            holder.Value.Text = item.GetParameterViewModel().Value;
        }

        public override void OnBackPressed()
        {
            // When an open side drawer is closed, that is the whole effect of the back press.
            if (CloseDrawerIfOpen())
            {
                return;
            }

            // When CanGoBack is false, the press is ignored and the activity stays open.
            if (ParamListVm.CanGoBack)
            {
                base.OnBackPressed();
            }
        }

        private void BlinkLedCommandExecute(object obj, EventArgs e)
        {
            // The command is executed with a null parameter.
            ParamListVm.BlinkLedsCommand.Execute(null);
        }

        /// <summary>
        /// Shows or hides the wink button
        /// </summary>
        /// <param name="show"></param>
        protected void ShowWinkButton(bool show)
        {
            // Gone removes the button from the layout instead of leaving an empty gap.
            _blinkLedButton.Visibility = show
                ? global::Android.Views.ViewStates.Visible
                : global::Android.Views.ViewStates.Gone;
        }
    }
}
