/*
 * Lets the user edit a time-span parameter with four number pickers for hours, minutes, seconds
 * and milliseconds. It writes their combined value into the difference view model and copies that
 * view model's value back onto the pickers. OnCreateView finds the pickers, sets their ranges from
 * the array view model's Max and subscribes TimeValueChanged. LoadFragment then binds the
 * view-model properties, loads the current value and wires the host activity's confirm button to
 * SetValueCommand. UnloadFragment hides the buttons, halts loading and detaches the bindings,
 * while OnDetach unsubscribes the pickers and drops the activity reference.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Logger;

namespace WLCP.Android.UI.Fragments
{
    /// <summary>
    /// The host activity is kept only when the attached context is exactly
    /// ParameterEditArrayActivity, so under any other host the confirm and cancel button calls are
    /// skipped.
    /// </summary>
    public class ParameterEditTimeDifferenceFragment : WlcpFragment
    {
        /// <summary>
        /// Android fragments need a public parameterless constructor so the framework can re-create
        /// them.
        /// </summary>
        public ParameterEditTimeDifferenceFragment()
        {
        }

        /// <summary>
        /// The pager creates its pages with this constructor.
        /// </summary>
        public ParameterEditTimeDifferenceFragment(bool isWizardFirstParam) : base(isWizardFirstParam)
        {
        }

        /// <summary>
        /// Set in OnAttach and cleared in OnDetach; every use goes through ?. so a missing activity
        /// silently skips button updates.
        /// </summary>
        private ParameterEditArrayActivity _activity;
        private TextView _paramNameTitleTextView;
        private TextView _paramInfoTitleTextView;
        private TextView _paramHelpTextTextView;
        private NumberPicker _millisecondPicker;
        private NumberPicker _secondPicker;
        private NumberPicker _minutePicker;
        private NumberPicker _hourPicker;
        // ReSharper disable once NotAccessedField.Local
        private Binding _valueBinding;
        private Binding _paramNameTitleBinding;
        private Binding _paramInfoTitleBinding;
        private Binding _paramHelpTextBinding;
        private Binding _progressBarBinding;
        private Binding _isEditableBinding;
        /// <summary>
        /// True while the minute, second and millisecond pickers have their full ranges; false
        /// after TimeValueChanged capped them to Max, so SetPickerLimits runs again only when a
        /// reset is actually needed.
        /// </summary>
        private bool _hasPickersDefaultLimits;

        /// <summary>
        /// Ensures the confirm button's Click is wired to SetValueCommand only once, even though
        /// LoadFragment can run many times.
        /// </summary>
        private bool _isCommandSet;

        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(typeof(ParameterEditStringFragment).Name, true);

        /// <summary>
        /// Read from the locator on every access rather than cached.
        /// </summary>
        private Common.Source.ViewModels.ParameterEditArrayViewModel ParamEditArrayVm => ViewModelLocator.Current.ArrayParameter;

        public TextView ParamNameTitleTextView => _paramNameTitleTextView;
        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView;
        public TextView ParamHelpTextTextView => _paramHelpTextTextView;
        private NumberPicker MillisecondPicker => _millisecondPicker;
        private NumberPicker SecondPicker => _secondPicker;
        private NumberPicker MinutePicker => _minutePicker;
        private NumberPicker HourPicker => _hourPicker;
        /// <summary>
        /// Looked up in the host activity, not in this fragment's own view; null while the fragment
        /// is not attached.
        /// </summary>
        public ProgressBar LoadingBar => Activity?.FindViewById<ProgressBar>(Resource.Id.editing_root_progress);

        /// <summary>
        /// When there is no ViewModel or DifferenceViewModel, each access returns a new
        /// NullEditDifferenceViewModel, so callers never get null.
        /// </summary>
        private IEditDifferenceViewModel DifferenceViewModel => ViewModel?.DifferenceViewModel ?? new NullViewModels.NullEditDifferenceViewModel();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            // Inflate the layout for this fragment
            var view = inflater.Inflate(Resource.Layout.fragment_choose_something_with_title, container, false);

            _paramNameTitleTextView = view.FindViewById<TextView>(Resource.Id.param_name);
            _paramInfoTitleTextView = view.FindViewById<TextView>(Resource.Id.param_settable_range);
            _paramHelpTextTextView = view.FindViewById<TextView>(Resource.Id.param_help_text);

            _millisecondPicker = view.FindViewById<NumberPicker>(Resource.Id.numberpicker_milliseconds);
            _secondPicker = view.FindViewById<NumberPicker>(Resource.Id.numberpicker_seconds);
            _minutePicker = view.FindViewById<NumberPicker>(Resource.Id.numberpicker_minutes);
            _hourPicker = view.FindViewById<NumberPicker>(Resource.Id.numberpicker_hours);

            // Ranges are set before the handlers are attached, so TimeValueChanged always works
            // against limits derived from Max.
            SetPickerLimits();

            HourPicker.ValueChanged += TimeValueChanged;
            MinutePicker.ValueChanged += TimeValueChanged;
            SecondPicker.ValueChanged += TimeValueChanged;
            MillisecondPicker.ValueChanged += TimeValueChanged;

            HideTimeLetters(view);
            return view;
        }

        private void SetPickerLimits()
        {
            // A Max below one hour gives a MaxValue of 0, so the hour picker can only show 0.
            HourPicker.MinValue = 0;
            // The cast truncates, so a Max of 2h30m (2.5 hours) yields 2, and 2h45m
            // (2.75) also yields 2.
            HourPicker.MaxValue = (int) ParamEditArrayVm.Max.TotalHours;

            MinutePicker.MinValue = 0;
            // These fixed ranges are the defaults; TimeValueChanged lowers them when the hour
            // reaches Max.
            MinutePicker.MaxValue = 59;

            SecondPicker.MinValue = 0;
            SecondPicker.MaxValue = 59;

            MillisecondPicker.MinValue = 0;
            MillisecondPicker.MaxValue = 999;

            _hasPickersDefaultLimits = true;
        }
        /// <summary>
        /// Invisible rather than Gone, so the separators still keep their space in the layout.
        /// </summary>
        private void HideTimeLetters(View view)
        {
            view.FindViewById<TextView>(Resource.Id.separator_milliseconds).Visibility = ViewStates.Invisible;
            view.FindViewById<TextView>(Resource.Id.separator_seconds).Visibility = ViewStates.Invisible;
            view.FindViewById<TextView>(Resource.Id.separator_minutes).Visibility = ViewStates.Invisible;
            view.FindViewById<TextView>(Resource.Id.separator_hours).Visibility = ViewStates.Invisible;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // An exact type comparison, so a subclass of ParameterEditArrayActivity would not be
            // stored.
            if (context.GetType() == typeof(ParameterEditArrayActivity))
            {
                _activity = context as ParameterEditArrayActivity;
            }
        }

        /// <summary>
        /// Binds before loading so the loaded value reaches the pickers through _valueBinding;
        /// being async void, callers cannot await it or catch its exceptions.
        /// </summary>
        public override async void LoadFragment()
        {
            BindData();
            await DifferenceViewModel.LoadCurrentValueAsync();

            // Only the first load wires the command; later loads reuse it.
            if (!_isCommandSet)
            {
                _activity?.ConfirmButton.SetCommand("Click", DifferenceViewModel.SetValueCommand);
                _isCommandSet = true;
            }
            // ReSharper disable once InvertIf
            if (DifferenceViewModel.SetValueCommand.CanExecute(null))
                _activity?.ShowCancelAndConfirmButtons(true);
        }

        /// <summary>
        /// The buttons are hidden at once, but the bindings are detached only after the halt has
        /// completed.
        /// </summary>
        public override async void UnloadFragment()
        {
            var vm = DifferenceViewModel;
            if (vm == null) return;
            _activity?.ShowCancelAndConfirmButtons(false);
            await vm.HaltLoadCurrentValueAsync();
            ClearBindings();
        }

        /// <summary>
        /// Detaches each binding and nulls its field so the next BindData starts fresh; a second
        /// call, as when UnloadFragment is followed by OnDestroy, finds nulls and does nothing.
        /// </summary>
        private void ClearBindings()
        {
            _valueBinding?.Detach();
            _valueBinding                       = null;
            _paramNameTitleBinding?.Detach();
            _paramNameTitleBinding              = null;
            _paramInfoTitleBinding?.Detach();
            _paramInfoTitleBinding              = null;
            _paramHelpTextBinding?.Detach();
            _paramHelpTextBinding               = null;
            _progressBarBinding?.Detach();
            _progressBarBinding                 = null;
            _isEditableBinding?.Detach();
            _isEditableBinding                  = null;
        }

        /// <summary>
        /// Removes the handlers added in OnCreateView so the pickers no longer call into this
        /// fragment.
        /// </summary>
        public override void OnDetach()
        {
            base.OnDetach();
            HourPicker.ValueChanged -= TimeValueChanged;
            MinutePicker.ValueChanged -= TimeValueChanged;
            SecondPicker.ValueChanged -= TimeValueChanged;
            MillisecondPicker.ValueChanged -= TimeValueChanged;
            _activity = null;
        }

        public override void OnDestroy()
        {
            ClearBindings();
            base.OnDestroy();
        }

        /// <summary>
        /// Example with Max = 2h30m15s: choosing hour 2 caps minutes at 30, seconds at 15 and
        /// milliseconds at 0, and choosing hour 1 afterwards restores 59/59/999.
        /// </summary>
        private void TimeValueChanged(object obj, EventArgs e)
        {
            // Compares int Value against the whole hours of Max (e.g. 2h30m gives 2). When they
            // are equal, the lower pickers are capped to Max's own
            // components so the combined value cannot exceed Max.
            if (HourPicker.Value == (int) ParamEditArrayVm.Max.TotalHours)
            {
                // Minutes, Seconds and Milliseconds are Max's components within their unit, not
                // totals, which matches each picker's own range.
                MinutePicker.MaxValue = ParamEditArrayVm.Max.Minutes;
                SecondPicker.MaxValue = ParamEditArrayVm.Max.Seconds;
                MillisecondPicker.MaxValue = ParamEditArrayVm.Max.Milliseconds;
                _hasPickersDefaultLimits = false;
            }
            else if (!_hasPickersDefaultLimits)
                SetPickerLimits();

            // Example: 1 h, 30 min, 5 s, 250 ms gives 3600 + 1800 + 5 + 0.25 = 5405.25 seconds.
            DifferenceViewModel.Value = TimeSpan.FromSeconds((HourPicker.Value * 60 * 60)
                                                             + MinutePicker.Value * 60
                                                             + SecondPicker.Value
                                                             + MillisecondPicker.Value * 0.001);

            // This only ever shows the buttons; hiding happens in UnloadFragment.
            if (DifferenceViewModel.SetValueCommand.CanExecute(null))
                _activity?.ShowCancelAndConfirmButtons(true);
        }

        /// <summary>
        /// Runs on every LoadFragment and overwrites the binding fields, so loads and unloads must
        /// alternate or earlier bindings are replaced without being detached.
        /// </summary>
        private void BindData()
        {
            // IsThinking is mapped to the progress bar's visibility through
            // BooleanToVisibilityConverter.
            _progressBarBinding = this.SetBinding(
                () => DifferenceViewModel.IsThinking, () => LoadingBar.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _paramInfoTitleBinding = this.SetBinding(
                () => ParamEditArrayVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);

            // An empty or null name leaves the previous title text in place instead of blanking
            // it.
            _paramNameTitleBinding = this.SetBinding(
                () => ParamEditArrayVm.ParameterName)
                .WhenSourceChanges(() =>
                {
                    if (!string.IsNullOrEmpty(ParamEditArrayVm.ParameterName))
                        ParamNameTitleTextView.Text = ParamEditArrayVm.ParameterName;
                });

            _paramHelpTextBinding = this.SetBinding(
                () => ParamEditArrayVm.HelpText)
                .WhenSourceChanges(() =>
                {
                    // As with the name, empty help text keeps whatever text was shown before.
                    if (!string.IsNullOrEmpty(ParamEditArrayVm.HelpText)) ParamHelpTextTextView.Text = ParamEditArrayVm.HelpText;
                });

            _isEditableBinding = this.SetBinding(
                () => ParamEditArrayVm.IsEditable)
                .WhenSourceChanges(() =>
                {
                    // The pickers follow IsEditable, so a later change back to editable enables
                    // them again.
                    HourPicker.Enabled = ParamEditArrayVm.IsEditable;
                    MinutePicker.Enabled = ParamEditArrayVm.IsEditable;
                    SecondPicker.Enabled = ParamEditArrayVm.IsEditable;
                    MillisecondPicker.Enabled = ParamEditArrayVm.IsEditable;
                });
            BindActiveData();
        }

        private void BindActiveData()
        {
            // A null Value leaves the pickers unchanged. For example, 26:05:30.250 sets hour 26
            // (from TotalHours, not Hours), minute 5, second 30 and millisecond 250.
            _valueBinding = this.SetBinding(() => DifferenceViewModel.Value)
                               .WhenSourceChanges(() =>
                               {
                                   var differenceViewModelValue = DifferenceViewModel.Value;
                                   // ReSharper disable once AssignNullToNotNullAttribute
                                   if (!differenceViewModelValue.HasValue) return;

                                   HourPicker.Value = (int) differenceViewModelValue.Value.TotalHours;
                                   MinutePicker.Value = differenceViewModelValue.Value.Minutes;
                                   SecondPicker.Value = differenceViewModelValue.Value.Seconds;
                                   MillisecondPicker.Value = differenceViewModelValue.Value.Milliseconds;
                               });
        }
    }
}
