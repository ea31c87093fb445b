/*
 * Shows the list of active alarms held by a shared view model, and a reset button that appears
 * only while there is at least one alarm. OnCreate inflates the layout and builds an MVVM Light
 * adapter over ActiveAlarmsVm.ActiveAlarms, using a row template that calls SetupViewHolder. It
 * then wires the reset button to the view model's command, and BindData attaches the adapter and
 * the bindings. OnResume and OnPause forward the activity lifecycle to the view model
 * asynchronously.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;
using R = WLCP.Android.Resource;

namespace WLCP.Android.UI
{
    [Activity(Label = "ActiveAlarmsActivity")]
    public class ActiveAlarmsActivity : SideMenuActivityBase
    {
        /// <summary>
        /// Null when the locator has no LoggerFactory; every log call here uses ?. so logging is
        /// then skipped.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(typeof(ActiveAlarmsActivity).Name, true);
        private ListView _alarmListView;
        private Button _resetButton;
        private ActiveAlarmsViewModel _activeAlarmsVm;
        private ObservableAdapter<ActiveAlarmModel> _alarmListAdapter;
        private Binding _adapterBinding;
        private Binding _titleBinding;

        /// <summary>
        /// Looked up on first use and cached, so it is only valid after SetContentView in OnCreate
        /// has inflated the layout.
        /// </summary>
        private ListView AlarmListView
            => _alarmListView ?? (_alarmListView = FindViewById<ListView>(R.Id.ItemListView));

        private Button ResetButton
            => _resetButton ?? (_resetButton = FindViewById<Button>(R.Id.ResetButton));

        /// <summary>
        /// Comes from the locator, so the instance is shared with other code rather than owned by
        /// this activity.
        /// </summary>
        private ActiveAlarmsViewModel ActiveAlarmsVm
            => _activeAlarmsVm ?? (_activeAlarmsVm = ViewModelLocator.Current.ActiveAlarms);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(R.Layout.ItemList);
            ShowFloatingButton(true);

            var template =
                new GenericUpdateTemplate<ActiveAlarmModel>(SetupViewHolder, R.Layout.ActiveAlarmListItem, this);
            _alarmListAdapter =
                GalaSoft.MvvmLight.Helpers.ExtensionsAndroid.GetAdapter(ActiveAlarmsVm.ActiveAlarms,
                    template.UpdateTemplate);

            // Reading ResetButton here fills _resetButton, which the binding callback in BindData
            // reads as a field, so this must run before BindData.
            ResetButton.Text = ActiveAlarmsVm.ResetText;
            ResetButton.SetCommand("Click", ActiveAlarmsVm.ResetAlarmsCommand);
            // Runs after the adapter exists, because BindData assigns _alarmListAdapter to the
            // list view.
            BindData();
        }

        private void BindData()
        {
            // ----------------------------------------------------------------------------------------
            //  Create bindings
            // ----------------------------------------------------------------------------------------
            AlarmListView.Adapter = _alarmListAdapter;

            // On each change of the collection, the button and list are updated by count. With 3
            // alarms the button becomes Visible and the list redraws. With 0 it becomes Gone,
            // takes no layout space, and the adapter is not notified.
            _adapterBinding = this.SetBinding(()
                    => ActiveAlarmsVm.ActiveAlarms)
                .WhenSourceChanges(() =>
                {
                    if (ActiveAlarmsVm.ActiveAlarms.Count > 0)
                    {
                        _resetButton.Visibility = global::Android.Views.ViewStates.Visible;
                        _alarmListAdapter.NotifyDataSetChanged();
                    }
                    else
                    {
                        _resetButton.Visibility = global::Android.Views.ViewStates.Gone;
                    }
                });

            _titleBinding = this.SetBinding(() => ActiveAlarmsVm.Title, () => TitleTextView.Text);

            // Maps the view model's busy flag to the loading bar's visibility and stores the
            // binding in the base-class property.
            ProgressBarBinding = this.SetBinding(() => ActiveAlarmsVm.IsThinking, () => LoadingBar.Visibility)
                .ConvertSourceToTarget(Converters.BooleanToVisibilityConverter.Convert);
        }

        /// <summary>
        /// async void because lifecycle overrides cannot return a Task; the base call comes first.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug("OnResume");
            await ActiveAlarmsVm.ResumeAsync();
        }

        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug("OnPause");
            await ActiveAlarmsVm.PauseAsync();
        }

        public void SetupViewHolder(ActiveAlarmModel item, GenericUpdateTemplate<ActiveAlarmModel>.ViewHolder holder)
        {
            // IsAlarm true shows the alarm icon; false shows the error icon.
            holder.Image.SetImageResource(item.IsAlarm ? R.Drawable.ic_alarm_grey600_24dp : R.Drawable.ic_error_grey600_24dp);
            // An empty or null type falls back to the view model's generic alarm-type text.
            holder.Type.Text = string.IsNullOrEmpty(item.Type) ? ActiveAlarmsVm.AlarmTypeText : item.Type;
            // For example, identifier 7 and name Pump give "7 - Pump".
            holder.Name.Text = item.Identifier + " - " + item.Name;
            holder.Description.Text = string.IsNullOrEmpty(item.Description) ? GetString(R.String.no_description) : item.Description;
        }
    }
}
