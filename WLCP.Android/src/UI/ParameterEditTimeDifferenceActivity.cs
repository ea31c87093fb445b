/*
 * An Android screen for editing a time-span parameter with hour, minute, second and millisecond
 * wheels, backed by a shared view model. OnCreate sets up the layout, the initial wheel ranges and
 * the button commands. OnResume takes the navigation parameter for this intent, awaits the view
 * model's resume, then binds view-model properties to the views and subscribes to wheel changes;
 * OnPause awaits the view model's pause and then unsubscribes. Each wheel change recomputes the
 * wheel ranges from the view model's Max. The combined time is written back only when it does not
 * exceed Max.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;

namespace WLCP.Android.UI
{
    [Activity(Label = "ParameterEditTimeDifferenceActivity")]
    public class ParameterEditTimeDifferenceActivity : SideMenuActivityBase
    {
        /// <summary>
        /// Created through a null-conditional call, so every log call below uses ?. and logging may
        /// be absent.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(typeof(ParameterEditDateTimeActivity).Name, true);

        private Button _confirmButton;
        private Button _cancelButton;
        private NumberPicker _millisecondPicker;
        private NumberPicker _secondPicker;
        private NumberPicker _minutePicker;
        private NumberPicker _hourPicker;
        private TextView _paramNameTitleTextView;
        private TextView _paramHelpTextTextView;
        private TextView _paramInfoTitleTextView;
        /// <summary>
        /// The binding objects are held in fields so they stay referenced while the activity lives;
        /// BindData replaces them on each resume.
        /// </summary>
        private Binding _valueBinding;
        private Binding _limitBinding;
        private Binding _editableBinding;
        private Binding _titleBinding;
        private Binding _subtitleBinding;
        private Binding _paramHelpTextBinding;
        private Binding _paramInfoTitleBinding;

        /// <summary>
        /// Resolved from the locator on every access, so each use reads the locator's current
        /// instance.
        /// </summary>
        private static ParameterEditDifferenceViewModel TimeDifferenceVm =>
            ViewModelLocator.Current.TimeDifferenceParameter;

        /// <summary>
        /// Each view property looks up its view once and caches it, so it only works after
        /// SetContentView has run.
        /// </summary>
        private Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.ConfirmButton));
        private Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.CancelButton));
        public NumberPicker MillisecondPicker => _millisecondPicker ?? (_millisecondPicker = FindViewById<NumberPicker>(Resource.Id.MillisecondPicker));
        public NumberPicker SecondPicker => _secondPicker ?? (_secondPicker = FindViewById<NumberPicker>(Resource.Id.SecondPicker));
        public NumberPicker MinutePicker => _minutePicker ?? (_minutePicker = FindViewById<NumberPicker>(Resource.Id.MinutePicker));
        public NumberPicker HourPicker => _hourPicker ?? (_hourPicker = FindViewById<NumberPicker>(Resource.Id.HourPicker));
        public TextView ParamNameTitleTextView => _paramNameTitleTextView ?? (_paramNameTitleTextView = FindViewById<TextView>(Resource.Id.ParamNameTitleTextView));
        public TextView ParamHelpTextTextView => _paramHelpTextTextView ?? (_paramHelpTextTextView = FindViewById<TextView>(Resource.Id.ParamHelpTextTextView));
        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView ?? (_paramInfoTitleTextView = FindViewById<TextView>(Resource.Id.ParamInfoTitleTextView));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _logger?.Debug("OnCreate");
            this.SetContentView(Resource.Layout.ParameterEditTimeDifferenceLayout);
            ShowFloatingButton(false);
            // Ranges come from whatever Max the view model holds now; the limit binding reapplies
            // them once BindData runs.
            SetPickerLimits();
            HideTimeLetters();
            ConfirmButton.Text = TimeDifferenceVm.StringProvider.ConfirmText;
            CancelButton.Text = TimeDifferenceVm.StringProvider.CancelText;

            // SetCommand ties the Click event to the view-model command, so confirm and cancel
            // logic lives in the view model.
            ConfirmButton.SetCommand("Click", TimeDifferenceVm.SetValueCommand);
            CancelButton.SetCommand("Click", TimeDifferenceVm.CancelCommand);
        }

        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug("OnResume");

            var navService = (WlcpAndroidNavigationService)ViewModelLocator.Current.Navigation;
            // The parameter is removed as it is read, so it is consumed once per intent.
            var parameter = navService.GetAndRemoveParameter(Intent);

            // Bindings are attached only after the view model has been resumed with the parameter.
            await TimeDifferenceVm.ResumeAsync(parameter);

            BindData();

            // Subscribed on each resume and removed in OnPause, so handlers do not pile up across
            // pause and resume cycles.
            HourPicker.ValueChanged += TimeValueChanged;
            MinutePicker.ValueChanged += TimeValueChanged;
            SecondPicker.ValueChanged += TimeValueChanged;
            MillisecondPicker.ValueChanged += TimeValueChanged;
        }

        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug("OnPause");

            await TimeDifferenceVm.PauseAsync();

            // These removals run only after PauseAsync completes, because this async void method
            // resumes after the await.
            HourPicker.ValueChanged -= TimeValueChanged;
            MinutePicker.ValueChanged -= TimeValueChanged;
            SecondPicker.ValueChanged -= TimeValueChanged;
            MillisecondPicker.ValueChanged -= TimeValueChanged;
        }

        private void HideTimeLetters()
        {
            FindViewById<TextView>(Resource.Id.TimeMillisecondLetterTextView).Visibility = ViewStates.Invisible;
            FindViewById<TextView>(Resource.Id.TimeSecondLetterTextView).Visibility = ViewStates.Invisible;
            FindViewById<TextView>(Resource.Id.TimeMinuteLetterTextView).Visibility = ViewStates.Invisible;
            FindViewById<TextView>(Resource.Id.TimeHourLetterTextView).Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Hours, Minutes, Seconds and Milliseconds are TimeSpan components, not totals. Minimums
        /// are always 0, and the wheel values present when this runs decide which caps apply.
        /// </summary>
        private void SetPickerLimits()
        {
            var max = TimeDifferenceVm.Max;
            HourPicker.MinValue = 0;
            MinutePicker.MinValue = 0;
            SecondPicker.MinValue = 0;
            MillisecondPicker.MinValue = 0;
            HourPicker.MaxValue = max.Hours;
            // When the hour wheel sits at the maximum hour, each lower wheel is capped by the
            // maximum's own component only while the wheels above it match the maximum. For a
            // maximum of 1:30:15.250 at 1:30:15, minutes stop at 30, seconds at 15 and
            // milliseconds at 250.
            if (max.Hours > 0 && HourPicker.Value == max.Hours)
            {
                MinutePicker.MaxValue = max.Minutes;
                // A minute value below the maximum's minutes frees seconds to the full 0 to 59.
                SecondPicker.MaxValue = MinutePicker.Value < max.Minutes ? 59 : max.Seconds;
                MillisecondPicker.MaxValue = MinutePicker.Value < max.Minutes || SecondPicker.Value < max.Seconds ? 999 : max.Milliseconds;
                return;
            }
            // Reached when the hour wheel is below a nonzero maximum hour, so the lower wheels get
            // full ranges.
            if (HourPicker.MaxValue > 0)
            {
                MinutePicker.MaxValue = 59;
                SecondPicker.MaxValue = 59;
                MillisecondPicker.MaxValue = 999;
                return;
            }
            // From here the maximum has no hours, so the minute wheel is capped by the maximum's
            // minutes.
            MinutePicker.MaxValue = max.Minutes;
            if (MinutePicker.MaxValue > 0)
            {
                // Seconds and milliseconds get full ranges whatever the minute wheel shows;
                // TimeValueChanged keeps any total above Max out of the view model.
                SecondPicker.MaxValue = 59;
                MillisecondPicker.MaxValue = 999;
                return;
            }
            // Maximum under one minute: for 0:00:05.300, seconds stop at 5, and milliseconds reach
            // 999 at second 3 but only 300 at second 5.
            SecondPicker.MaxValue = max.Seconds;
            if (SecondPicker.MaxValue > 0 && SecondPicker.Value < max.Seconds)
            {
                MillisecondPicker.MaxValue = 999;
                return;
            }
            // Also reached when the maximum's seconds are 0, leaving only the millisecond cap.
            MillisecondPicker.MaxValue = max.Milliseconds;
        }

        private void ShowCancelAndConfirmButtons()
        {
            ConfirmButton.Visibility = ViewStates.Visible;
            CancelButton.Visibility = ViewStates.Visible;
        }

        private void BindData()
        {
            // Empty identifiers or names leave the title views untouched rather than clearing
            // them.
            this._titleBinding = this.SetBinding(() => TimeDifferenceVm.Identifier).WhenSourceChanges(() =>
            {
                // Set the identifier of the parameter if it is not empty.
                if (string.IsNullOrEmpty(TimeDifferenceVm.Identifier)) return;

                TitleTextView.Visibility = ViewStates.Visible;
                TitleTextView.Text = TimeDifferenceVm.Identifier;
            });
            this._subtitleBinding = this.SetBinding(() => TimeDifferenceVm.ParameterName).WhenSourceChanges(() =>
            {
                // If the name of the parameter is not empty, display it.
                if (string.IsNullOrEmpty(TimeDifferenceVm.ParameterName)) return;

                SubTitleTextView.Visibility = ViewStates.Visible;
                SubTitleTextView.Text = TimeDifferenceVm.ParameterName;
            });
            // One-way bindings that copy the view-model text straight into the views.
            this._paramHelpTextBinding = this.SetBinding(() => TimeDifferenceVm.HelpText, () => ParamHelpTextTextView.Text);
            this._paramInfoTitleBinding = this.SetBinding(() => TimeDifferenceVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);

            // A new Max reapplies the ranges to the current wheel values.
            this._limitBinding = this.SetBinding(() => TimeDifferenceVm.Max).WhenSourceChanges(SetPickerLimits);
            this._valueBinding = this.SetBinding(() => TimeDifferenceVm.Value).WhenSourceChanges(() =>
            {
                var val = TimeDifferenceVm.Value;
                // A null Value leaves the wheels where they are.
                if (!val.HasValue) return;

                // The limits are recomputed after each wheel is set, so each lower wheel's range
                // matches the new values above it.
                HourPicker.Value = val.Value.Hours;
                SetPickerLimits();
                MinutePicker.Value = val.Value.Minutes;
                SetPickerLimits();
                SecondPicker.Value = val.Value.Seconds;
                SetPickerLimits();
                MillisecondPicker.Value = val.Value.Milliseconds;
                SetPickerLimits();
            });
            // Editability switches all four wheels together; the buttons are not affected.
            this._editableBinding = this.SetBinding(() => TimeDifferenceVm.IsEditable).
                WhenSourceChanges(() =>
                {
                    var val = TimeDifferenceVm.IsEditable;
                    HourPicker.Enabled = val;
                    MinutePicker.Enabled = val;
                    SecondPicker.Enabled = val;
                    MillisecondPicker.Enabled = val;
                });
        }

        /// <summary>
        /// Runs for a change on any wheel. The ranges are recomputed first, and the combined time
        /// is read after that.
        /// </summary>
        private void TimeValueChanged(object obj, EventArgs e)
        {
            // Set te timer picker limits.
            this.SetPickerLimits();

            var totalTime = this.GetTotalTime();
            // A total above Max is not stored, and the view model keeps its previous value.
            if (totalTime.TotalSeconds <= TimeDifferenceVm.Max.TotalSeconds)
            {
                TimeDifferenceVm.Value = totalTime;
            }
            // The buttons are shown after any wheel change, even one whose value was not stored.
            ShowCancelAndConfirmButtons();
        }


        /// <summary>
        /// Combines the wheels into seconds, for example 1 h, 30 min, 15 s and 250 ms give 3600 +
        /// 1800 + 15 + 0.25 = 5415.25 seconds.
        /// </summary>
        private TimeSpan GetTotalTime()
        {
            return TimeSpan.FromSeconds((HourPicker.Value * 60 * 60) + (MinutePicker.Value * 60) + (SecondPicker.Value) + (MillisecondPicker.Value * 0.001));
        }
    }
}
