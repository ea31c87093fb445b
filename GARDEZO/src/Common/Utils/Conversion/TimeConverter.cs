/*
 * Converts between DateTime values and whole seconds since the Unix epoch, in 32-bit and 64-bit
 * unsigned forms.
 */
using System;

namespace GARDEZO.Common.Utils.Conversion
{
    public static class TimeConverter
    {
        public static DateTime ConvertUnixTimeUInt32ToDateTime(uint unixTime)
        {
            //seconds since 1.1.1970
            DateTime unixTimeStart = new DateTime(1970, 1, 1);
            // The epoch has an unspecified Kind, so the result carries no time zone.
            return unixTimeStart.AddSeconds(unixTime);
        }

        public static uint ConvertToUnixTimeUInt32(DateTime dateTime)
        {
            // Convert.ToUInt32 rounds fractional seconds to the nearest value and throws
            // OverflowException for times before the epoch or beyond the 32-bit range.
            return Convert.ToUInt32((dateTime - new DateTime(1970, 1, 1)).TotalSeconds);
        }

        public static DateTime ConvertUnixTimeUint64ToDateTime(ulong unixTime)
        {
            DateTime unixTimeStart = new DateTime(1970, 1, 1);
            return unixTimeStart.AddSeconds(unixTime);
        }

        public static ulong ConvertToUnixTimeUint64(DateTime dateTime)
        {
            return Convert.ToUInt64((dateTime - new DateTime(1970, 1, 1)).TotalSeconds);
        }

    }
}
