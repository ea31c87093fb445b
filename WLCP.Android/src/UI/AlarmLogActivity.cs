using System;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Device;
using WLCP.Core.Logger;

namespace WLCP.Android.UI
{
    /// <summary>
    /// Shows the list of alarms and shows the alarm log.
    /// </summary>
    [Activity(Label = "Alarm Logs")]
    public class AlarmLogActivity : SideMenuActivityBase
    {
        /// <summary>
        /// The logger for this activity.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(typeof(AlarmLogActivity).Name, true);

        /// <summary>
        /// The adapter for the alarm list.
        /// </summary>
        private ObservableAdapter<IDeviceAlarm> _alarmListAdapter;

        /// <summary>
        /// The button to share the alarm log.
        /// </summary>
        private Button _shareLogButton;

        /// <summary>
        /// The view model for the alarm log.
        /// </summary>
        private AlarmLogViewModel _alarmLogVm;
        
        /// <summary>
        /// The list of alarms.
        /// </summary>
        private ListView _alarmListView;

        /// <summary>
        /// The binding for the adapter.
        /// </summary>
        private Binding _adapterBinding;

        #region Ui

        /// <summary>
        /// Gets the control for the share log button.
        /// </summary>
        public Button ShareLogButton => _shareLogButton ?? (_shareLogButton = FindViewById<Button>(Resource.Id.ShareLogButton));

        #endregion

        #region ViewModel

        /// <summary>
        /// Gets the view model for the alarm log.
        /// </summary>
        private AlarmLogViewModel AlarmLogVm => _alarmLogVm ?? (_alarmLogVm = ViewModelLocator.Current.AlarmLog);

        #endregion

        #region Ui

        /// <summary>
        /// Gets the list of alarms.
        /// </summary>
        private ListView AlarmListView => _alarmListView ?? (_alarmListView = FindViewById<ListView>(Resource.Id.AlarmListView));

        #endregion
        /// <inheritdoc />
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _logger?.Debug("OnCreate");

            SetContentView(Resource.Layout.AlarmLogActivity);
            
            // The template draws each row with SetupViewHolder using the AlarmLogView layout, and
            // the adapter below is built over the view model's SortedList.
            var alarmListTemplate = new GenericUpdateTemplate<IDeviceAlarm>(SetupViewHolder, Resource.Layout.AlarmLogView, this);
            _alarmListAdapter = AlarmLogVm.SortedList.GetAdapter(alarmListTemplate.UpdateTemplate);
            // The index starts at zero each time the screen is created, whatever the last
            // selection was.
            AlarmIndex = 0;
            AlarmListView.Adapter = _alarmListAdapter;
            
            ShowFloatingButton(true);
            
            // The button text comes from the view model and is set once here; it is not bound.
            ShareLogButton.Text = AlarmLogVm.ShareText;
            ShareLogButton.Click += ShareClicked;
            // Bindings are set up last so they can use the adapter and the views that already
            // exist at this point.
            BindData();
        }

        /// <summary>
        /// Called when the share log button is pressed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The arguments.</param>
        private void ShareClicked(object sender, EventArgs e)
        {
            AlarmLogVm.SendAlarmItemSelect();
        }

        /// <summary>
        /// Called when an alarm item is clicked in the alarm list.
        /// </summary>
        /// <param name="obj">The sender.</param>
        /// <param name="e">The arguments.</param>
        private void AlarmSelectedCommandExecute(object obj, AdapterView.ItemClickEventArgs e)
        {
            // The position is an index into the adapter's DataSource, so the clicked row and the
            // item passed to the command stay in step only while the adapter shows that same list.
            AlarmLogVm.AlarmSelectedCommand.Execute(_alarmListAdapter.DataSource[e.Position]);
        }
        
        /// <summary>
        /// Binds the alarm data to the fields.
        /// </summary>
        private void BindData()
        {
            // The loading bar follows IsThinking through this binding; its visibility is set only
            // when the value changes.
            ProgressBarBinding = this.SetBinding(() => AlarmLogVm.IsThinking).WhenSourceChanges(() =>
            {
                LoadingBar.Visibility = BooleanToVisibilityConverter.Convert(AlarmLogVm.IsThinking);
            });
            
            TitleTextView.Text = AlarmLogVm.Title;
            // The adapter is refreshed only when the SortedList property is swapped for another
            // list, and this binding is kept in a field so it stays alive.
            _adapterBinding = this.SetBinding(() => AlarmLogVm.SortedList).WhenSourceChanges(() => { _alarmListAdapter.NotifyDataSetChanged(); });
        }

        /// <inheritdoc />
        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug("OnResume");
            try
            {
                // Errors from resuming are caught so that the item click handler below is still
                // attached.
                await AlarmLogVm.ResumeAsync();
            }
            catch (Exception e)
            {
                var stackTrace = e.StackTrace;
            }

            // The handler is attached after the resume await and removed in OnPause, so rows
            // cannot be clicked while the screen is paused.
            AlarmListView.ItemClick += AlarmSelectedCommandExecute;
        }

        /// <inheritdoc />
        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug("OnPause");
            
            AlarmListView.ItemClick -= AlarmSelectedCommandExecute;
            
            try
            {
                // OnPause is async void, so the activity may go on pausing before this call has
                // finished.
                await AlarmLogVm.PauseAsync();
            }
            catch (Exception e)
            {
                var stackTrace = e.StackTrace;
            }
        }

        /// <summary>
        /// Gets or sets the selected alarm index.
        /// </summary>
        private int AlarmIndex { get; set; }

        /// <inheritdoc />
        protected override void OnDestroy()
        {
            // The share handler is attached once in OnCreate, so it is removed once here.
            ShareLogButton.Click -= ShareClicked;
            base.OnDestroy();
        }

        /// <summary>
        /// Setup the view for the alarm list.
        /// </summary>
        /// <param name="item">The alarm.</param>
        /// <param name="holder">A holder for the alarms UI controls.</param>
        public void SetupViewHolder(IDeviceAlarm item, GenericUpdateTemplate<IDeviceAlarm>.ViewHolder holder)
        {
            holder.Name.Text = $"{item.Identifier} - {item.Name}";
            holder.Identifier.Text = item.Help;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // Red means an alarm that is active, orange an alarm that is not active, and green
                // means no alarm.
                holder.Image.SetImageResource(item.IsAlarm && item.IsActive ? Resource.Drawable.dot_red : item.IsAlarm ? Resource.Drawable.dot_orange : Resource.Drawable.dot_green);
            }
            else
            {
                holder.Image.SetImageResource(item.IsAlarm && item.IsActive ? Resource.Drawable.dot_red : item.IsAlarm ? Resource.Drawable.dot_orange : Resource.Drawable.dot_green);
            }
        }
    }
}
