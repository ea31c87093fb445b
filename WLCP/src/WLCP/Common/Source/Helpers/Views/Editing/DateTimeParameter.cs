/*
 * Edits a date value as a nullable DateTime, read through IDateTimeConverter and written as
 * valueAsDateTime. A null value, which comes from an unreadable read, is not valid, so it is never
 * written.
 */
using System;
using System.Threading.Tasks;
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// A date and time, or a time of day; written as a DateTime.
    /// </summary>
    public class DateTimeParameter : EditableParameter<DateTime?>
    {
        private readonly IDateTimeConverter _converter;

        public DateTimeParameter(IDeviceConnection connection, IDeviceParameter parameter, byte? index, IDateTimeConverter converter)
            : base(connection, parameter, index)
        {
            _converter = converter;
        }

        /// <summary>
        /// Tells the editor to show only the time for TimeOfDay parameters; the write still sends a
        /// full DateTime.
        /// </summary>
        public bool IsTimeOnly => Parameter.Type == ParameterType.TimeOfDay;

        public override bool IsValid(DateTime? value)
        {
            return value.HasValue;
        }

        protected override DateTime? FromDevice(IDeviceParameterValue value)
        {
            return _converter.ToDateTime(value);
        }

        protected override Task<int> SetAsync(IDevice device, IDeviceParameter parameter, IDeviceParameterValue element, DateTime? value)
        {
            return device.SetParameterValueAsync(parameter, element, valueAsDateTime: value);
        }
    }
}
