/*
 * Shows the parameters of one alarm as a two-line list and lets the user share that alarm.
 * OnCreate inflates the layout, builds an adapter over AlarmDetailsVm.AlarmParameters, attaches
 * it, binds data and hooks the share click. OnDestroy removes that hook. On each resume, the
 * navigation parameter for the launching Intent is fetched from the navigation service and passed
 * to the view model, which loads the details.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Core.Logger;
using R = WLCP.Android.Resource;

namespace WLCP.Android.UI
{
    [Activity(Label = "AlarmDetailsActivity")]
    public class AlarmDetailsActivity : SideMenuActivityBase
    {
        /// <summary>
        /// Null when the locator has no LoggerFactory; every log call here uses ?. so logging is
        /// then skipped.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(typeof(AlarmDetailsActivity).Name, true);
        private ObservableAdapter<AlarmParameterAccessor> _paramListAdapter;
        private AlarmParameterListViewModel _alarmDetailsVm;
        private ListView _paramListView;
        private Button _shareAlarmButton;
        private Binding _adapterBinding;
        private Binding _titleBinding;

        /// <summary>
        /// Shared view model from the locator, cached on first use.
        /// </summary>
        private AlarmParameterListViewModel AlarmDetailsVm
            => _alarmDetailsVm ?? (_alarmDetailsVm = ViewModelLocator.Current.AlarmDetails);
        private ListView ParamListView
            => _paramListView ?? (_paramListView = FindViewById<ListView>(R.Id.ParamListView));

        /// <summary>
        /// Valid only after SetContentView; the first lookup is cached.
        /// </summary>
        public Button ShareAlarmButton
            => _shareAlarmButton ?? (_shareAlarmButton = FindViewById<Button>(R.Id.ShareAlarmButton));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _logger?.Debug("OnCreate");

            SetContentView(R.Layout.alarm_details);
            var template = new GenericUpdateTemplate<AlarmParameterAccessor>(SetupViewHolder, R.Layout.DoubleLineListItem, this);

            _paramListAdapter = GalaSoft.MvvmLight.Helpers.ExtensionsAndroid.GetAdapter(AlarmDetailsVm.AlarmParameters,
                                                                                        template.UpdateTemplate);
            // Attached before BindData so that change notifications from the binding redraw a list
            // that is already showing this adapter.
            ParamListView.Adapter = _paramListAdapter;

            BindData();
            ShowFloatingButton(true);

            ShareAlarmButton.Text = AlarmDetailsVm.ShareText;
            // A named handler, so that OnDestroy can unsubscribe the same delegate.
            ShareAlarmButton.Click += ShareAlarmClicked;
        }

        private void ShareAlarmClicked(object sender, System.EventArgs e)
        {
            AlarmDetailsVm.ShareAlarm();
        }

        private void BindData()
        {
            ProgressBarBinding = this.SetBinding(() => AlarmDetailsVm.IsThinking, () => LoadingBar.Visibility)
                                     .ConvertSourceToTarget(Converters.BooleanToVisibilityConverter.Convert);

            _titleBinding = this.SetBinding(() => AlarmDetailsVm.Title, () => TitleTextView.Text);

            // Each change of the parameter collection makes the adapter redraw its rows.
            _adapterBinding = this.SetBinding(() => AlarmDetailsVm.AlarmParameters)
                .WhenSourceChanges(() => { _paramListAdapter.NotifyDataSetChanged(); });
        }

        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug("OnResume");
            // The hard cast needs the registered INavigationService to be a
            // WlcpAndroidNavigationService; any other type throws InvalidCastException. The
            // parameter is looked up by this activity's Intent.
            await AlarmDetailsVm.ResumeAsync(((WlcpAndroidNavigationService)SimpleIoc.Default.GetInstance<INavigationService>()).GetAndRemoveParameter(Intent));
        }

        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug("OnPause");
            await AlarmDetailsVm.PauseAsync();
        }

        protected override void OnDestroy()
        {
            // Removed before base.OnDestroy so that the button no longer calls into this activity.
            ShareAlarmButton.Click -= ShareAlarmClicked;
            base.OnDestroy();
        }
        
        /// <summary>
        /// Static because it uses only the item and the holder; it fills the name and value lines
        /// of one row.
        /// </summary>
        public static void SetupViewHolder(AlarmParameterAccessor item, GenericUpdateTemplate<AlarmParameterAccessor>.ViewHolder holder)
        {
            holder.Name.Text  = item.Name;
            holder.Value.Text = item.Value;
        }
    }
}
