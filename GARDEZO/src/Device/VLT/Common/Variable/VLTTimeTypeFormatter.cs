/*
 * Converts the drive's raw time and date bytes to and from .NET DateTime, TimeSpan and display
 * strings. Types with a date keep a 16-bit day count in bytes 0 to 1 and a 32-bit millisecond
 * count in bytes 2 to 5. Other types keep only milliseconds, in bytes 0 to 3. Calendar values
 * count from midnight on 1 January 1984. Calculate splits the counts into the shared _current
 * fields that the To methods read. The From methods write the counts into the same array and
 * return it.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Variable;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GARDEZO.Device.VLT.Common.Variable
{
    public class VLTTimeTypeFormatter
    {
        /// <summary>
        /// The same array is reordered by the constructor and overwritten by the From methods.
        /// </summary>
        private readonly byte[] _value;
        private readonly ushort _type;
        private readonly bool _isLittleEndian;

        /// <summary>
        /// Day 0 of a calendar value is 1 January 1984.
        /// </summary>
        private const int StartYear = 1984;
        private const int StartDayOrMonth = 1;
        private const string DateFormat = "d.M.yyyy";
        private const string TimeFormat = "H:mm";
        private const Char Whitespace = ' ';

        /// <summary>
        /// These fields are filled by Calculate and read immediately afterwards by ToDateTime,
        /// ToTimeSpan or ToString.
        /// </summary>
        private int _currentYear = StartYear;
        private int _currentMonth;
        private int _currentDay;
        private int _currentHour;
        private int _currentMinutes;
        private int _currentSeconds;
        private int _currentMs;

        public VLTTimeTypeFormatter(byte[] value, ushort type, bool isLittleEndian)
        {
            _value = value;
            _type = type;
            _isLittleEndian = isLittleEndian;

            // Big-endian input is reversed in place, field by field, so the byte-index getters below
            // can always assume little-endian order. The caller's array is modified.
            if (!_isLittleEndian)
            {
                // Date types hold two fields, so the 2-byte day count and the 4-byte millisecond
                // count are reversed separately. Reversing all six bytes together would swap the
                // positions of the two fields.
                if (ContainsDate())
                {
                    Array.Reverse(_value, 0, 2);
                    Array.Reverse(_value, 2, 4);
                }
                else
                {
                    Array.Reverse(_value);
                }
            }
        }

        private void Calculate()
        {
            // Every field is reset first, so repeated calls on one instance give the same result.
            _currentYear = StartYear;
            _currentMonth = 0;
            _currentDay = 1;
            _currentHour = 0;
            _currentMinutes = 0;
            _currentSeconds = 0;
            _currentMs = 0;

            var msec = MSec;
            var days = Days;

            // Month lengths for a common year; February is set to 29 below in leap years.
            byte[] daysIndex = new byte[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

            // Only Timeofday turns the day count into a date. Other types stay at January 1984
            // with month 0, which the callers raise to 1.
            if (_type == (ushort)FcDataType.Timeofday)
            {
                // Whole years are removed starting from 1984, counting 366 days for leap years.
                // Example: 400 days leaves 34 after 1984, and 34 is below 365, so the year is
                // 1985.
                while (days > 0)
                {
                    if (DateTime.IsLeapYear(_currentYear))
                    {
                        if (days < 366)
                        {
                            break;
                        }
                        days -= 366;
                    }
                    else
                    {
                        if (days < 365)
                        {
                            break;
                        }
                        days -= 365;
                    }
                    _currentYear++;
                }

                if (DateTime.IsLeapYear(_currentYear))
                {
                    daysIndex[1] = 29;
                }

                // Months are removed while the remaining days overflow them, leaving a zero-based
                // month that is made one-based after the loop. Continuing the example: 34 days
                // passes January's 31, leaving 3, which gives 4 February 1985.
                while (days + 1 > daysIndex[_currentMonth])
                {
                    days -= daysIndex[_currentMonth];
                    _currentMonth++;
                }
                _currentMonth++;
                _currentDay += days;

                if (_currentDay == 0)
                {
                    _currentDay = 1;
                }
            }

            // Hours, minutes, seconds and milliseconds come from successive division and
            // subtraction. Example: 45,296,789 ms gives 12 h, 34 min, 56 s and 789 ms. Hours are
            // not capped at 23.
            _currentHour = (int)(msec / (1000 * 60 * 60));
            msec -= (uint)_currentHour * 1000 * 60 * 60;
            _currentMinutes = (int)(msec / (1000 * 60));
            msec -= (uint)_currentMinutes * 1000 * 60;
            _currentSeconds = (int)(msec / 1000);
            msec -= (uint)_currentSeconds * 1000;
            _currentMs = (int)msec;
        }

        private uint MSec
        {
            get
            {
                // Bytes are assembled least significant first, which matches the order the
                // constructor established.
                if (ContainsDate())
                { // MSec is four higher bytes in time of day including date
                    return (uint)_value[5] << 3 * 8 | (UInt32)_value[4] << 2 * 8 | (UInt32)_value[3] << 8 | (UInt32)_value[2] << 0;
                }
                else
                {
                    return (uint)_value[3] << 3 * 8 | (UInt32)_value[2] << 2 * 8 | (UInt32)_value[1] << 8 | (UInt32)_value[0] << 0;
                }
            }
            set
            {
                if (ContainsDate())
                { // MSec is four higher bytes in time of day including date
                    CustomBitConverter.SetBytes(_value, 2, value, _isLittleEndian);
                }
                else
                {
                    CustomBitConverter.SetBytes(_value, 0, value, _isLittleEndian);
                }
            }
        }

        private UInt16 Days
        {
            get
            {
                if (ContainsDate())
                { // Days is first two bytes in time of day including date
                    return (UInt16)(_value[1] << 8 | _value[0] << 0);
                }
                else
                {
                    // Types without a date have no day field and always report zero days.
                    return 0;
                }
            }

            set
            {
                if (ContainsDate())
                { // Days is first two bytes in time of day including date
                    CustomBitConverter.SetBytes(_value, 0, value, _isLittleEndian);
                }
            }
        }

        private bool ContainsDate()
        {
            // Only these two types carry the 2-byte day field; every other type holds milliseconds
            // only.
            if (_type == (ushort)FcDataType.TimeDifferenceWithDateIndication ||
                _type == (ushort)FcDataType.Timeofday)
            {
                return true;
            }
            return false;
        }


        private string DateTimeDisplayFormatter(string vltFormatter)
        {
            // Maps short format codes to .NET custom patterns; for example, "DHMS" becomes
            // "d.M.yyyy H:mm:ss". Null or unknown codes fall back to the date alone.
            switch (vltFormatter)
            {
                case "D":
                    return DateFormat;
                case "DHM":
                    return String.Format("{0} {1}", DateFormat, TimeFormat);
                case "DHMS":
                    return String.Format("{0} {1}:ss", DateFormat, TimeFormat);
                case "DHMW":
                    return String.Format("{0} {1} ddd", DateFormat, TimeFormat);
                case "HM":
                    return TimeFormat;
                case "HMS":
                    return String.Format("{0}:ss", TimeFormat);
                case "HMSMS":
                    return String.Format("{0}:ss,fff", TimeFormat);
            }
            return DateFormat;
        }
        /// <summary>
        /// Starts with the display pattern, then adds variants with the weekday, the date, or both
        /// removed, so input missing those parts still parses. Example: "DHMW" yields "d.M.yyyy
        /// H:mm ddd", "d.M.yyyy H:mm", "H:mm ddd" and "H:mm".
        /// </summary>
        private IList<string> DateTimeParseFormatters(string vltFormatter)
        {
            List<string> parseFormatters = new List<string>();
            string d = DateTimeDisplayFormatter(vltFormatter);
            parseFormatters.Add(d);

            if (vltFormatter != "D")
            {
                if (d.Contains("ddd")) { parseFormatters.Add(d.Replace("ddd", "").Trim(Whitespace)); }
                if (d.Contains(DateFormat)) { parseFormatters.Add(d.Replace(DateFormat, "").Trim(Whitespace)); }
                if (d.Contains("ddd") && d.Contains(DateFormat)) { parseFormatters.Add(d.Replace(DateFormat, "").Replace("ddd", "").Trim(Whitespace)); }
            }
            return parseFormatters;
        }

        /// <summary>
        /// Date types split the span into whole days and leftover milliseconds; for example, 26 h
        /// becomes 1 day and 7,200,000 ms. Convert.ToUInt16 throws OverflowException for negative
        /// spans or for more than 65,535 days. Other types store the total milliseconds.
        /// </summary>
        public byte[] FromTimespan(TimeSpan span)
        {
            if (ContainsDate())
            {
                Days = Convert.ToUInt16(Math.Floor(span.TotalMilliseconds / (24 * 60 * 60 * 1000)));
                MSec = Convert.ToUInt32(span.TotalMilliseconds % (24 * 60 * 60 * 1000));
            }
            else
            {
                MSec = (UInt32)span.TotalMilliseconds;
            }
            return _value;
        }
        
       public byte[] FromDateTime(DateTime date)
       {
           // The stored span is measured from the 1984 epoch, so earlier dates produce a negative
           // span.
           DateTime startDateTime = new DateTime(StartYear, StartDayOrMonth, StartDayOrMonth, 0, 0, 0);
           TimeSpan diff = date - startDateTime;
            
           return FromTimespan(diff);
       }

        public byte[] FromString(string value, string vltFormat)
       {
            // Each pattern is tried in order under the invariant culture, and the first match
            // wins.
            if (!IsTimeDifference())
            {
                var parseFormatters = DateTimeParseFormatters(vltFormat);
                foreach (var f in parseFormatters)
                {
                    DateTime date;
                    if (DateTime.TryParseExact(value, f, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    {
                        // The parsed date is replaced by the epoch, so only hours, minutes and
                        // seconds are stored.
                        if (_type== (ushort)FcDataType.TimeofdayWithoutDate)
                        {
                            date = new DateTime(StartYear, StartDayOrMonth, StartDayOrMonth, date.Hour, date.Minute, date.Second);
                        }

                        return FromDateTime(date);
                    }
                }
            }
            else
            {
                // Difference values are parsed by splitting the string rather than by pattern.
                // Every type except the with-date one uses the hours-based layout.
                TimeSpan diff = TimeSpan.Zero;
                switch (_type)
                {
                    case (ushort)FcDataType.TimeDifferenceWithDateIndication:
                        diff = ParseTimeDifferenceWithDateIndication(value);
                        break;
                    case (ushort)FcDataType.TimeDifferenceWithoutDateIndication:
                        diff = ParseTimeDifferenceWithoutDateIndication(value);
                        break;
                    default:
                        diff = ParseTimeDifferenceWithoutDateIndication(value);
                        break;
                }
                return FromTimespan(diff);
            }

            // Reached only when no pattern matched; VLTVariableValue turns this null into an
            // exception.
            return null;
       }

        /// <summary>
        /// Expects hours:minutes:seconds.milliseconds; for example, "025:01:01.001" gives 25 h, 1
        /// min, 1 s and 1 ms, and TimeSpan rolls hours above 23 into days. Fewer than four parts
        /// throw IndexOutOfRangeException, and non-numeric parts throw FormatException.
        /// </summary>
        TimeSpan ParseTimeDifferenceWithoutDateIndication(string value)
        {
            var arr = value.Split(':', '.');
            int hours = Convert.ToInt32(arr[0].Trim(Whitespace));
            int minutes = Convert.ToInt32(arr[1].Trim(Whitespace));
            int seconds = Convert.ToInt32(arr[2].Trim(Whitespace));
            int msec = Convert.ToInt32(arr[3].Trim(Whitespace));
            return new TimeSpan(0, hours, minutes, seconds, msec);
        }

        /// <summary>
        /// Expects the with-date output of ToString, such as "00002 d 03:04:05.006". Splitting on
        /// spaces leaves the literal "d" at index 1, which is skipped.
        /// </summary>
        TimeSpan ParseTimeDifferenceWithDateIndication(string value)
        {
            var arr = value.Split(':', ' ', '.');
            int days = Convert.ToInt32(arr[0].Trim(Whitespace));
            int hours = Convert.ToInt32(arr[2].Trim(Whitespace));
            int minutes = Convert.ToInt32(arr[3].Trim(Whitespace));
            int seconds = Convert.ToInt32(arr[4].Trim(Whitespace));
            int msec = Convert.ToInt32(arr[5].Trim(Whitespace));
            
            return new TimeSpan(days, hours, minutes, seconds, msec);
        }
        private bool IsTimeDifference()
        {
            return FcTypeConverter.IsTimeDifferenceType(_type);
        }

        /// <summary>
        /// Month and day 0 are raised to 1 so DateTime accepts them. A millisecond count of a day
        /// or more gives an hour above 23, and the constructor then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DateTime ToDateTime()
        {
            Calculate();
            if (_currentMonth == 0)
            {
                _currentMonth = 1;
            }

            if (_currentDay == 0)
            {
                _currentDay = 1;
            }

            return new DateTime(_currentYear, _currentMonth, _currentDay, _currentHour, 
                _currentMinutes, _currentSeconds, _currentMs);
        }

        /// <summary>
        /// Days is read directly, so types without a date report zero days, with hours that
        /// TimeSpan normalises.
        /// </summary>
        public TimeSpan ToTimeSpan()
        {
            Calculate();
            return new TimeSpan(Days, _currentHour,  _currentMinutes, _currentSeconds, _currentMs);
        }

        public string ToString(string vltFormatter)
        {
            Calculate();

            if (!IsTimeDifference())
            {
                if (_currentMonth == 0)
                {
                    _currentMonth = 1;
                }

                if (_currentDay == 0)
                {
                    _currentDay = 1;
                }

                var dateTimeDiff = new DateTime(_currentYear, _currentMonth, _currentDay, _currentHour,
                _currentMinutes, _currentSeconds, _currentMs);

                string d = DateTimeDisplayFormatter(vltFormatter);
                return dateTimeDiff.ToString(d, CultureInfo.InvariantCulture);
            }
            else
            {
                // The requested formatter is not used for difference types.
                var timespan = new TimeSpan(Days, _currentHour, _currentMinutes, _currentSeconds, _currentMs);
                switch (_type)
                {
                    case (ushort)FcDataType.TimeDifferenceWithDateIndication:
                        return String.Format("{0:D5} d {1:D2}:{2:D2}:{3:D2}.{4:D3}", timespan.Days, timespan.Hours, timespan.Minutes, timespan.Seconds, timespan.Milliseconds);
                    case (ushort)FcDataType.TimeDifferenceWithoutDateIndication:
                    default:
                        // Total hours are printed with at least three digits; for example,
                        // 90,061,001 ms gives "025:01:01.001".
                        return String.Format("{0:D3}:{1:D2}:{2:D2}.{3:D3}", Convert.ToInt32(Math.Floor(timespan.TotalHours)), timespan.Minutes, timespan.Seconds, timespan.Milliseconds);
                }
            }
        }
    }
}
