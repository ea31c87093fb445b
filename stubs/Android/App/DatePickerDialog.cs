// Stands in for Android.App.DatePickerDialog and TimePickerDialog of Mono.Android: the date or time is typed into the dialog's field.
using System;
using System.Globalization;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>Asks for a date; its field (android:custom) holds "yyyy-MM-dd", OK reports it.</summary>
    public class DatePickerDialog : AlertDialog
    {
        private readonly EditText _field;
        private readonly EventHandler<DateSetEventArgs> _callBack;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context, OkCancel(context, (s, e) => ((DatePickerDialog)s).Report()))
        {
            _field = new EditText(context) { Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) };
            _callBack = callBack;
        }

        internal override View CreateCustomView() => _field;

        private void Report()
        {
            var date = DateTime.ParseExact(_field.Text.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            _callBack?.Invoke(this, new DateSetEventArgs(date));
        }

        /// <summary>The OK and Cancel buttons of a picker dialog.</summary>
        internal static Builder.Parameters OkCancel(Context context, EventHandler<DialogClickEventArgs> onOk)
        {
            return new Builder.Parameters
            {
                Positive = (context.GetString(Android.Resource.String.Ok), onOk),
                Negative = (context.GetString(Android.Resource.String.Cancel), null)
            };
        }

        /// <summary>Arguments of the date-set callback.</summary>
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; }
        }
    }

    /// <summary>Asks for a time; its field (android:custom) holds "HH:mm", OK reports it.</summary>
    public class TimePickerDialog : AlertDialog
    {
        private readonly EditText _field;
        private readonly EventHandler<TimeSetEventArgs> _callBack;

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
            : base(context, DatePickerDialog.OkCancel(context, (s, e) => ((TimePickerDialog)s).Report()))
        {
            _field = new EditText(context) { Text = hourOfDay.ToString("00") + ":" + minute.ToString("00") };
            _callBack = callBack;
        }

        internal override View CreateCustomView() => _field;

        private void Report()
        {
            var parts = _field.Text.Trim().Split(':');
            _callBack?.Invoke(this, new TimeSetEventArgs(int.Parse(parts[0]), int.Parse(parts[1])));
        }

        /// <summary>Arguments of the time-set callback.</summary>
        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }

            public int Minute { get; }
        }
    }
}
