/*
 * A page in the array-parameter pager that edits one date-time value through a date field and a
 * time field. LoadFragment creates the bindings, wires the host's confirm button to the date view
 * model's SetValueCommand once, and loads the current value; UnloadFragment hides the buttons,
 * halts that load and drops the bindings. Values flow both ways: view model changes fill the
 * fields, and picker choices write back into DateViewModel.Value. Any text change in either field
 * asks the hosting activity to show its cancel and confirm buttons, so loading a value shows them
 * too.
 */
using System;
using System.Linq.Expressions;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Android.UI.NullViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Logger;
using GalaSoft.MvvmLight.Helpers;
using Android.App;
using Java.Util;

namespace WLCP.Android.UI.Fragments
{
    public class ParameterEditDateTimeFragment : WlcpFragment
    {
        public ParameterEditDateTimeFragment()
        {
        }

        /// <summary>
        /// The pager creates its pages with this constructor.
        /// </summary>
        public ParameterEditDateTimeFragment(bool isWizardFirstParam) : base(isWizardFirstParam)
        {
        }

        /// <summary>
        /// Set only while attached to a ParameterEditArrayActivity; every call through it is
        /// null-conditional, so the fragment still runs under other hosts.
        /// </summary>
        private ParameterEditArrayActivity _activity;
        
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(
            nameof(ParameterEditStringFragment), true);

        private TextView _paramNameTitleTextView;
        private TextView _paramInfoTitleTextView;
        private TextView _paramHelpTextTextView;
        
        private EditText _dateEditText;
        private EditText _timeEditText;
        
        private RelativeLayout _datePickerLayout;
        private RelativeLayout _timePickerLayout;
        
        private LinearLayout _buttonsLayout;
        
        private Binding _valueBinding;
        
        private Binding _paramNameTitleBinding;
        private Binding _paramInfoTitleBinding;
        private Binding _paramHelpTextBinding;
        private Binding _progressBarBinding;
        
        private Binding _datePickerVisibilityBinding;
        private Binding _isEditableBinding;
        
        /// <summary>
        /// Falls back to a NullEditDateViewModel when the base ViewModel or its DateViewModel is
        /// missing, so bindings and picker callbacks always have an object to read.
        /// </summary>
        private IEditDateViewModel DateViewModel =>
            ViewModel?.DateViewModel ?? new NullEditDateViewModel();

        private WLCP.Common.Source.ViewModels.ParameterEditArrayViewModel ParamEditArrayVm =>
            ViewModelLocator.Current.ArrayParameter;

        public TextView ParamNameTitleTextView => _paramNameTitleTextView;
        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView;
        public TextView ParamHelpTextTextView => _paramHelpTextTextView;
        public EditText DateEditText => _dateEditText;
        public EditText TimeEditText => _timeEditText;

        public RelativeLayout DatePickerLayout => _datePickerLayout;
        
        public RelativeLayout TimePickerLayout => _timePickerLayout;
        
        public LinearLayout ButtonsLayout => _buttonsLayout;
        /// <summary>
        /// Looked up on the hosting activity at each access, since the progress bar is not part of
        /// this fragment's layout.
        /// </summary>
        public ProgressBar LoadingBar => Activity.FindViewById<ProgressBar>(Resource.Id.progress_bar);

        /// <summary>
        /// Keeps the confirm button's command from being wired more than once per fragment
        /// instance, because LoadFragment can run each time the page is shown.
        /// </summary>
        private bool _isCommandSet;
        
        public override View OnCreateView(
            LayoutInflater inflater, 
            ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_parameter_edit_date, container, false);

            _paramNameTitleTextView = view.FindViewById<TextView>(Resource.Id.paramNameText);
            _paramInfoTitleTextView = view.FindViewById<TextView>(Resource.Id.paramInfoTitle);
            _paramHelpTextTextView = view.FindViewById<TextView>(Resource.Id.paramHelpText);

            _dateEditText = view.FindViewById<EditText>(Resource.Id.dateTextEdit);
            _timeEditText = view.FindViewById<EditText>(Resource.Id.timeTextEdit);

            _datePickerLayout = view.FindViewById<RelativeLayout>(Resource.Id.datePickerLayout);
            _timePickerLayout = view.FindViewById<RelativeLayout>(Resource.Id.timePickerLayout);

            _buttonsLayout = view.FindViewById<LinearLayout>(Resource.Id.alertButtons);
            
            // Both fields share one handler, so a change from typing, a picker or the value
            // binding all lead to the confirm and cancel buttons being shown.
            _dateEditText.TextChanged += TextChanged;
            _timeEditText.TextChanged += TextChanged;
            
            _dateEditText.Click += ShowDatePicker;
            _timeEditText.Click += ShowTimePicker;

            return view;
        }
        
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Exact type comparison, so a subclass of ParameterEditArrayActivity would leave
            // _activity null.
            if(context.GetType() == typeof(ParameterEditArrayActivity))
                _activity = context as ParameterEditArrayActivity;
        }

        public override void OnDetach()
        {
            base.OnDetach();

            // Unhooks the handlers added in OnCreateView, so a detached fragment no longer calls
            // into the released activity.
            _dateEditText.TextChanged -= TextChanged;
            _timeEditText.TextChanged -= TextChanged;
            
            _dateEditText.Click -= ShowDatePicker;
            _timeEditText.Click -= ShowTimePicker;

            _activity = null;
        }

        public override void OnDestroy()
        {
            // Bindings are dropped before the base teardown; UnloadFragment may already have
            // cleared them, which the null-conditional Detach calls allow.
            ClearBindings();
            
            base.OnDestroy();
        }

        /// <summary>
        /// Each binding is detached before its reference is set to null.
        /// </summary>
        private void ClearBindings()
        {
            _valueBinding?.Detach();
            _valueBinding = null;
            
            _paramNameTitleBinding?.Detach();
            _paramNameTitleBinding = null;
            _paramInfoTitleBinding?.Detach();
            _paramInfoTitleBinding = null;
            _paramHelpTextBinding?.Detach();
            _paramHelpTextBinding = null;
            _progressBarBinding?.Detach();
            _progressBarBinding = null;

            _datePickerVisibilityBinding?.Detach();
            _datePickerVisibilityBinding = null;
            _isEditableBinding?.Detach();
            _isEditableBinding = null;
        }
        
        /// <summary>
        /// Does nothing unless OnAttach found the activity.
        /// </summary>
        private void TextChanged(object obj, EventArgs args)
        {
            _activity?.ShowCancelAndConfirmButtons(true);
        }
   
        private void BindData()
        {
            // Changes to ParameterName and HelpText reach the views only when not null or empty,
            // so an empty value leaves the last text in place.
            _paramInfoTitleBinding = this.SetBinding(() => ParamEditArrayVm.InfoSubtitle,
                () => ParamInfoTitleTextView.Text);
            
            _paramNameTitleBinding = this.SetBinding(() => ParamEditArrayVm.ParameterName)
                .WhenSourceChanges(() =>
                {
                    if (!string.IsNullOrEmpty(ParamEditArrayVm.ParameterName))
                        ParamNameTitleTextView.Text = ParamEditArrayVm.ParameterName;
                });
            
            _paramHelpTextBinding = this.SetBinding(() => ParamEditArrayVm.HelpText)
                .WhenSourceChanges(() =>
                {
                    if (!string.IsNullOrEmpty(ParamEditArrayVm.HelpText))
                        ParamHelpTextTextView.Text = ParamEditArrayVm.HelpText;
                });

            // The inverse converter hides the date row when IsTimeOnly is true, leaving only the
            // time field.
            _datePickerVisibilityBinding = this.SetBinding(() => DateViewModel.IsTimeOnly,
                    () => DatePickerLayout.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.ConvertInverse);
            
            _progressBarBinding = this.SetBinding(() => DateViewModel.IsThinking, 
                    () => LoadingBar.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);
            
            // Enables or disables the inputs to match whether the parameter is editable.
            _isEditableBinding = this.SetBinding(() => ParamEditArrayVm.IsEditable)
                .WhenSourceChanges(() =>
                {
                    // Guards against the binding firing before OnCreateView has found the fields.
                    if(_dateEditText != null)
                        _dateEditText.Enabled = ParamEditArrayVm.IsEditable;
                    
                    if(_timeEditText != null)
                        _timeEditText.Enabled = ParamEditArrayVm.IsEditable;
                });
            
            BindActiveData();
        }

        private void BindActiveData()
        {
            // When Value becomes null, ParamDateTime is cleared but both fields keep their old
            // text. A non-null value fills both fields, and through TextChanged this shows the
            // confirm buttons.
            _valueBinding = this.SetBinding(() => DateViewModel.Value)
                .WhenSourceChanges(() =>
                {
                    ParamDateTime = DateViewModel.Value;
                    
                    if (!ParamDateTime.HasValue) return;
                    
                    DateEditText.Text = ParamDateTime.Value.ToShortDateString();
                    TimeEditText.Text = ParamDateTime.Value.ToShortTimeString();
                });
        }

        public DateTime? ParamDateTime {get; private set;}
        
        private void ShowDatePicker(object obj, EventArgs e)
        {
            var c = Calendar.Instance;
            
            // The dialog opens on today's date from the Java calendar, not on the current value.
            var dpd = new DatePickerDialog(Activity, (sender, args) =>
            {
                // Picking a new day keeps the time of the existing value, e.g. an existing time of
                // 14:30:15 stays 14:30:15 on the new day; with no value, the time parts come from
                // the picked date itself.
                if(DateViewModel?.Value != null)
                    ParamDateTime = new DateTime(args.Date.Year, args.Date.Month, args.Date.Day,
                        DateViewModel.Value.Value.Hour, DateViewModel.Value.Value.Minute, DateViewModel.Value.Value.Second);
                else 
                    ParamDateTime = new DateTime(args.Date.Year, args.Date.Month, args.Date.Day,
                        args.Date.Hour, args.Date.Minute, args.Date.Second);
                
                DateEditText.Text = ParamDateTime?.ToShortDateString();
                
                // Writing back to the view model fires the value binding, which also refreshes the
                // time field.
                if(DateViewModel != null) 
                    DateViewModel.Value = ParamDateTime;
            }, c.Get(CalendarField.Year), c.Get(CalendarField.Month), c.Get(CalendarField.Date));

            dpd.SetTitle(ParamEditArrayVm.SelectDateText);
            dpd.Show();
        }

        private void ShowTimePicker(object obj, EventArgs e)
        {
            var currentDate = DateTime.Now;
            
            // The dialog opens at the current wall-clock time in 24-hour mode. Seconds are always
            // reset to 0, e.g. picking 9:05 gives 9:05:00 on the existing value's day, or on
            // today's day when there is no value.
            var tpd = new TimePickerDialog(Activity, (sender, args) => 
            {
                if(DateViewModel?.Value != null)
                    ParamDateTime = new DateTime(DateViewModel.Value.Value.Year, DateViewModel.Value.Value.Month,
                        DateViewModel.Value.Value.Day, args.HourOfDay, args.Minute, 0);
                else 
                    ParamDateTime = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day,
                        args.HourOfDay, args.Minute, 0);

                TimeEditText.Text = ParamDateTime?.ToShortTimeString();
                
                if(DateViewModel != null) 
                    DateViewModel.Value = ParamDateTime;
            }, currentDate.Hour, currentDate.Minute, true);
            
            tpd.SetTitle(ParamEditArrayVm.SelectTimeText);
            tpd.Show();
        }
        
        public override async void LoadFragment()
        {
            // Bindings are created before the load so the loaded value reaches the fields. Each
            // call makes new bindings, and UnloadFragment clears them.
            BindData();

            if (!_isCommandSet)
            {
                // The command is tied to the confirm button's Click event by name. If no activity
                // is attached, nothing is wired, but the flag is still set.
                _activity?.ConfirmButton.SetCommand(nameof(_activity.ConfirmButton.Click),
                    DateViewModel.SetValueCommand);

                _isCommandSet = true;
            }
            
            await DateViewModel.LoadCurrentValueAsync();

            // Shows the buttons after loading if the command can already run, even when no text
            // changed.
            if (DateViewModel.SetValueCommand.CanExecute(null))
                _activity?.ShowCancelAndConfirmButtons(true);
        }
        
        public override async void UnloadFragment()
        {
            var dateViewModel = DateViewModel;
            if (dateViewModel == null) return;

            // The buttons are hidden before the pending load is halted, and the bindings are
            // cleared only after the halt completes.
            _activity?.ShowCancelAndConfirmButtons(false);
            await dateViewModel.HaltLoadCurrentValueAsync();
            
            ClearBindings();
        }
    }
}
