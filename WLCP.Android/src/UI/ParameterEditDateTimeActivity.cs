/*
 * Lets the user edit one date/time parameter through a shared view model and shows its values on
 * screen. OnCreate loads the layout, labels the buttons, wires cancel and sets up the bindings.
 * OnResume takes the navigation parameter for this Intent, awaits ResumeAsync, and only then
 * attaches the click and text-change handlers. OnPause awaits PauseAsync and then detaches those
 * handlers. Each picker dialog builds a DateTime from the part the user picked plus the rest of
 * the current value, then writes it back to the view model, whose change handler rewrites both
 * text fields.
 */
using System;
using GalaSoft.MvvmLight.Helpers;

using Android.App;
using Android.OS;
using Android.Widget;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;
using Calendar=Java.Util.Calendar;
using CalendarField=Java.Util.CalendarField;

namespace WLCP.Android.UI
{
	[Activity(Label = "ParameterEditDateTimeActivity")]
	public class ParameterEditDateTimeActivity : SideMenuActivityBase
	{
		/// <summary>
		/// May be null when the locator has no LoggerFactory, which is why every logging call uses
		/// ?.
		/// </summary>
		private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(typeof(ParameterEditDateTimeActivity).Name, true);

		/// <summary>
		/// Holds the last value built by either picker, and is also pushed into the view model.
		/// </summary>
		public DateTime? ParamDateTime { get; private set; }
		private Button _confirmButton;
		/// <summary>
		/// These lazy lookups, like the ones below, only find views after SetContentView has run in
		/// OnCreate.
		/// </summary>
		private Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.confirmButton));

		private Button _cancelButton;
		private Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.cancelButton));

		public TextView ParamNameTitleTextView => _paramNameTitleTextView ?? (_paramNameTitleTextView = FindViewById<TextView>(Resource.Id.paramNameTitleTextView));
		private TextView _paramNameTitleTextView;

		public TextView ParamNameTitleTextView2 => _paramNameTitleTextView2 ?? (_paramNameTitleTextView2 = FindViewById<TextView>(Resource.Id.paramNameTitleTextView2));
		private TextView _paramNameTitleTextView2;

		public TextView ParamInfoTitleTextView => _paramInfoTitleTextView ?? (_paramInfoTitleTextView = FindViewById<TextView>(Resource.Id.paramInfoTitleTextView));
		private TextView _paramInfoTitleTextView;

		public TextView ParamHelpTextTextView => _paramHelpTextTextView ?? (_paramHelpTextTextView = FindViewById<TextView>(Resource.Id.paramHelpTextTextView));
		private TextView _paramHelpTextTextView;

		public EditText DateEditText => _dateEditText ?? (_dateEditText = FindViewById<EditText>(Resource.Id.dateEditText));
		private EditText _dateEditText;

		public EditText TimeEditText => _timeEditText ?? (_timeEditText = FindViewById<EditText>(Resource.Id.timeEditText));
		private EditText _timeEditText;

		public RelativeLayout DatePickerLayout => _datePickerLayout ?? (_datePickerLayout = FindViewById<RelativeLayout>(Resource.Id.datePickerLayout));
		private RelativeLayout _datePickerLayout;

		public RelativeLayout TimePickerLayout => _timePickerLayout ?? (_timePickerLayout = FindViewById<RelativeLayout>(Resource.Id.timePickerLayout));
		private RelativeLayout _timePickerLayout;

		public LinearLayout ButtonsLayout => _buttonsLayout ?? (_buttonsLayout = FindViewById<LinearLayout>(Resource.Id.buttonsLinearLayout));
		private LinearLayout _buttonsLayout;

		/// <summary>
		/// Kept in fields so the bindings stay referenced for the activity's lifetime. MVVM Light
		/// bindings that are not held can be collected and stop updating.
		/// </summary>
		private Binding _dateTitleBinding;
		private Binding _timeTitleBinding;
		private Binding _datePickerVisibilityBinding;
		private Binding _valueBinding;
		private Binding _editableBinding;
		private Binding _paramHelpTextBinding;
		private Binding _titleBinding;
		private Binding _subTitleBinding;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			_logger?.Debug(nameof(OnCreate));

			SetContentView(Resource.Layout.activity_date_time_parameter_edit);
			ShowFloatingButton(false);

			ConfirmButton.Text = ParamEditDateVm.StringProvider.ConfirmText;
			CancelButton.Text = ParamEditDateVm.StringProvider.CancelText;

			// Unlike the other handlers, this command binding is set once here and not undone in OnPause.
			CancelButton.SetCommand(nameof(CancelButton.Click), ParamEditDateVm.CancelCommand);

			// Must come after SetContentView, because every binding target resolves a view from
			// the loaded layout.
			BindData();
		}

		private void BindData()
		{
			_dateTitleBinding = this.SetBinding(() => ParamEditDateVm.DateSubtitle, () => ParamNameTitleTextView.Text);
			_timeTitleBinding = this.SetBinding(() => ParamEditDateVm.TimeSubtitle, () => ParamNameTitleTextView2.Text);
			// With the inverse converter, the date picker area is hidden when IsTimeOnly is true.
			_datePickerVisibilityBinding = this.SetBinding(() => ParamEditDateVm.IsTimeOnly,
				() => DatePickerLayout.Visibility).ConvertSourceToTarget(BooleanToVisibilityConverter.ConvertInverse);
			_valueBinding = this.SetBinding(() => ParamEditDateVm.DateTimeValue).WhenSourceChanges(() =>
			{
				// A null value leaves the text fields as they are rather than clearing them.
				if (ParamEditDateVm.DateTimeValue == null)
				{
					return;
				}
				var dateTimeValue = ParamEditDateVm.DateTimeValue.Value;
				DateEditText.Text = dateTimeValue.ToShortDateString();
				TimeEditText.Text = dateTimeValue.ToShortTimeString();
			});
			_editableBinding = this.SetBinding(() => ParamEditDateVm.IsEditable).WhenSourceChanges(() =>
			{
				DateEditText.Enabled = ParamEditDateVm.IsEditable;
				TimeEditText.Enabled = ParamEditDateVm.IsEditable;
			});
			_paramHelpTextBinding = this.SetBinding(() => ParamEditDateVm.HelpText)
				.WhenSourceChanges(() =>
				{
					// Empty help text leaves any earlier text in place.
					if (!string.IsNullOrEmpty(ParamEditDateVm.HelpText))
					{
						ParamHelpTextTextView.Text = ParamEditDateVm.HelpText;
					}
				});

			_titleBinding = this.SetBinding(() => ParamEditDateVm.Identifier).WhenSourceChanges(() =>
			{
				// The title is only ever made visible here and is never hidden again when the
				// identifier becomes empty.
				if (!string.IsNullOrEmpty(ParamEditDateVm.Identifier))
				{
					TitleTextView.Visibility = global::Android.Views.ViewStates.Visible;
					TitleTextView.Text = ParamEditDateVm.Identifier;
				}
			});
			_subTitleBinding = this.SetBinding(() => ParamEditDateVm.ParameterName).WhenSourceChanges(() =>
			{
				if (!string.IsNullOrEmpty(ParamEditDateVm.ParameterName))
				{
					SubTitleTextView.Visibility = global::Android.Views.ViewStates.Visible;
					SubTitleTextView.Text = ParamEditDateVm.ParameterName;
				}
			});
		}

		protected override async void OnResume()
		{
			base.OnResume();

			_logger?.Debug(nameof(OnResume));
			// The cast requires the locator's Navigation to be the Android navigation service, or
			// it throws InvalidCastException.
			var parameter = ((WlcpAndroidNavigationService)ViewModelLocator.Current.Navigation).GetAndRemoveParameter(Intent);

			await ParamEditDateVm.ResumeAsync(parameter);

			// Handlers are attached only after ResumeAsync completes. Each += has a matching -= in
			// OnPause, so repeated resumes do not stack duplicate handlers.
			ConfirmButton.Click += SetDateTimeCommandExecute;

			DateEditText.Click += ShowDatePicker;
			TimeEditText.Click += ShowTimePicker;

			DateEditText.TextChanged += ShowCancelAndConfirmButtons;
			TimeEditText.TextChanged += ShowCancelAndConfirmButtons;
		}

		protected override async void OnPause()
		{
			base.OnPause();

			_logger?.Debug(nameof(OnPause));

			// Handlers stay attached until PauseAsync has finished.
			await ParamEditDateVm.PauseAsync();

			ConfirmButton.Click -= SetDateTimeCommandExecute;

			DateEditText.Click -= ShowDatePicker;
			TimeEditText.Click -= ShowTimePicker;

			DateEditText.TextChanged -= ShowCancelAndConfirmButtons;
			TimeEditText.TextChanged -= ShowCancelAndConfirmButtons;
		}

		/// <summary>
		/// Static because it only uses the static view model property.
		/// </summary>
		private static void SetDateTimeCommandExecute(object obj, EventArgs e)
		{
			ParamEditDateVm.SetParameterValueCommand.Execute(null);
		}

		/// <summary>
		/// The locator supplies the instance, so view-model state outlives any one activity
		/// instance.
		/// </summary>
		private static ParameterEditDateViewModel ParamEditDateVm => ViewModelLocator.Current.DateParameter;

		private void ShowDatePicker(object obj, EventArgs e)
		{
			// With no current value, the dialog opens on today's date.
			var dateTime = Calendar.Instance;
			var year = dateTime.Get(CalendarField.Year);
			var month = dateTime.Get(CalendarField.Month);
			var day = dateTime.Get(CalendarField.DayOfMonth);

			if (ParamEditDateVm.DateTimeValue != null)
			{
				var selectedDateTime = ParamEditDateVm.DateTimeValue.Value;
				year = selectedDateTime.Year;
				// Java Calendar months are zero-based while DateTime months start at 1. For
				// example, DateTime month 3 becomes 2 for the dialog.
				month = selectedDateTime.Month - 1;
				day = selectedDateTime.Day;
			}

			var dateSetListener = new DatePickerDialog(this, (sender, args) =>
			{
				// The chosen day keeps the existing time of day. A value at 14:30:15 stays at
				// 14:30:15 on the newly picked day.
				if (ParamEditDateVm.DateTimeValue != null)
				{
					ParamDateTime = new DateTime(args.Date.Year, args.Date.Month, args.Date.Day,
						ParamEditDateVm.DateTimeValue.Value.Hour, ParamEditDateVm.DateTimeValue.Value.Minute, ParamEditDateVm.DateTimeValue.Value.Second);
				}
				else
				{
					ParamDateTime = new DateTime(args.Date.Year, args.Date.Month, args.Date.Day,
						args.Date.Hour, args.Date.Minute, args.Date.Second);
				}

				// Setting the view model fires the value binding, which refreshes both text fields
				// and, through TextChanged, reveals the buttons.
				ParamEditDateVm.DateTimeValue = ParamDateTime;
			}, year, month, day);

			dateSetListener.SetTitle(ParamEditDateVm.DateSubtitle);
			dateSetListener.Show();
		}

		private void ShowTimePicker(object obj, EventArgs e)
		{
			// Captured when the dialog opens and used as the default hour and minute. It is also
			// the fallback date if there is no value yet.
			DateTime currentDate = DateTime.Now;
			int hourOfDay = currentDate.Hour;
			int minute = currentDate.Minute;

			if (ParamEditDateVm.DateTimeValue != null)
			{
				hourOfDay = ParamEditDateVm.DateTimeValue.Value.Hour;
				minute = ParamEditDateVm.DateTimeValue.Value.Minute;
			}

			// The final true asks for a 24-hour clock. Seconds are always reset to 0, so a value
			// at 08:15:42 becomes 09:05:00 on the same day if 09:05 is picked.
			var timeSetListener = new TimePickerDialog(this, (sender, args) =>
			{
				if (ParamEditDateVm.DateTimeValue != null)
				{
					ParamDateTime = new DateTime(ParamEditDateVm.DateTimeValue.Value.Year, ParamEditDateVm.DateTimeValue.Value.Month, ParamEditDateVm.DateTimeValue.Value.Day,
						args.HourOfDay, args.Minute, 0);
				}
				else
				{
					// With no existing value, the date is the one captured when the dialog opened,
					// not when the time is set.
					ParamDateTime = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day,
						args.HourOfDay, args.Minute, 0);
				}
				ParamEditDateVm.DateTimeValue = ParamDateTime;
			}, hourOfDay, minute, true);

			timeSetListener.SetTitle(ParamEditDateVm.SelectTimeText);
			timeSetListener.Show();
		}

		/// <summary>
		/// Any text change in either field, including one made by the value binding, reveals the
		/// buttons. Nothing in this class hides them again.
		/// </summary>
		private void ShowCancelAndConfirmButtons(object obj, EventArgs e)
		{
			CancelButton.Visibility = global::Android.Views.ViewStates.Visible;
			ConfirmButton.Visibility = global::Android.Views.ViewStates.Visible;
			ButtonsLayout.Visibility = global::Android.Views.ViewStates.Visible;
		}
	}
}
