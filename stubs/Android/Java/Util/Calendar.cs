// Stands in for Java.Util.Calendar, CalendarField and Locale of Mono.Android.
using System;
using System.Globalization;

namespace Java.Util
{
    /// <summary>Calendar fields the app reads.</summary>
    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        Date = 5,
        DayOfMonth = 5
    }

    /// <summary>A calendar set to the current local time.</summary>
    public class Calendar : Java.Lang.Object
    {
        private readonly DateTime _time;

        private Calendar(DateTime time)
        {
            _time = time;
        }

        public static Calendar Instance => new Calendar(DateTime.Now);

        /// <summary>Month is zero-based, as in Java.</summary>
        public int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Year: return _time.Year;
                case CalendarField.Month: return _time.Month - 1;
                default: return _time.Day;
            }
        }
    }

    /// <summary>The device locale, taken from the current UI culture.</summary>
    public class Locale : Java.Lang.Object
    {
        private readonly CultureInfo _culture;

        private Locale(CultureInfo culture)
        {
            _culture = culture;
        }

        public static Locale Default => new Locale(CultureInfo.CurrentUICulture);

        public string Language => _culture.TwoLetterISOLanguageName == "iv" ? "en" : _culture.TwoLetterISOLanguageName;

        public string Country
        {
            get
            {
                var name = _culture.Name;
                var dash = name.IndexOf('-');
                return dash < 0 ? "" : name.Substring(dash + 1);
            }
        }
    }
}
