using System;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public interface IDateTimeConverter
    {
        /// <summary>
        /// The value's date and time, read from its text when the drive gives no DateTime; null
        /// when it has none.
        /// </summary>
        DateTime? ToDateTime(IDeviceParameterValue value);
    }
}
