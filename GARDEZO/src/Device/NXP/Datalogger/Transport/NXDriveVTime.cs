/*
 * Holds a timestamp as three packed, marshalled 16-bit words. It joins them into a millisecond
 * count and splits that count into calendar and clock fields.
 */
using GARDEZO.Common.Utils.Conversion;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GARDEZO.Device.NXP.Datalogger.Transport
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NXDriveVTime
    {
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 3)]
        public ushort[] data;

        /// <summary>
        /// data[0] is the most significant word, and the array must have three elements. For
        /// example, {0, 1, 2} gives 65536 + 2 = 65538 ms.
        /// </summary>
        public long Stamp()
        { 
            return ((((((data[0] * 65536L) + data[1]) * 65536L) + data[2])));
        }

        public TimeStruct ToDateTime ()
        {
            const long millPerSec = 1000;

            const long secPerMinute = 60;

            var timeInMs = Stamp();
            var milliSeconds = timeInMs % millPerSec;
            long timeInSeconds = timeInMs / millPerSec;
            long seconds = timeInSeconds % secPerMinute;

            long timeInMinutes = timeInSeconds / secPerMinute;
            long minutes = timeInMinutes % secPerMinute;

            long timeInHours = timeInMinutes / secPerMinute;
            long hours = timeInHours % 24;

            long timeInDays = timeInHours / 24;
            // Days are split into 1461-day cycles of four years. The first 366 days of each cycle
            // form its leap year, so Year counts whole years from a start that begins a leap year.
            long leapYears = timeInDays / ((4 * 365) + 1);
            long remainingDays = timeInDays % ((4 * 365) + 1);
            bool isLeapYear = remainingDays < 366;

            // Once day 59 of a cycle is reached, that cycle's leap day lies in the past, so it is
            // counted before the day is divided into years.
            if (remainingDays >= 31 + 28)
            {
                leapYears++;
            }
            long years = (timeInDays - leapYears) / 365;
            timeInDays = (timeInDays - leapYears) % 365;

            // Inside the leap year itself, the day removed above is added back, so Feb 29 stays a
            // real date. Day 59: leapYears = 1 and (59 - 1) % 365 = 58, which becomes 59 here and
            // 60 after the +1 below, giving February 29.
            if (isLeapYear && remainingDays >= 31 + 28)
            {
                timeInDays++;
            }
            timeInDays += 1;

            var days = new List<int> { 31 };
            days.Add(28 + (isLeapYear ? 1 : 0));
            days.Add(31);
            days.Add(30);
            days.Add(31);
            days.Add(30);
            days.Add(31);
            days.Add(31);
            days.Add(30);
            days.Add(31);
            days.Add(30);
            days.Add(31);
            int daysBeforeMonth = 0;
            int month = 1;
            foreach (var daysInMonth in days)
            {
                var daysThroughMonth = daysBeforeMonth + daysInMonth;
                if (timeInDays <= daysThroughMonth)
                {
                    long monthDay = timeInDays - daysBeforeMonth;
                    return new TimeStruct
                    {
                        Year = years,
                        Month = month,
                        Day = monthDay,
                        Hour = hours,
                        Minute = minutes,
                        Second = seconds,
                        MilliSecond = milliSeconds
                    };
                }
                daysBeforeMonth = daysThroughMonth;
                month++;
            }
            // Returned only when the day number falls past the end of December.
            return new TimeStruct();
        }
    }
}
