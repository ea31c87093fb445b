/*
 * Gets a DateTime from a device value. The DateTime value is used when present, and otherwise the
 * string value is parsed in invariant culture.
 */
using System;
using System.Globalization;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public class DateTimeConverterImpl : IDateTimeConverter
    {
        public DateTime? ToDateTime(IDeviceParameterValue value)
        {
            if (value?.ValueAsDateTime != null)
            {
                return value.ValueAsDateTime;
            }

            // A null or unparsable string gives null.
            return DateTime.TryParse(value?.ValueAsString, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime)
                ? dateTime
                : null;
        }
    }
}
