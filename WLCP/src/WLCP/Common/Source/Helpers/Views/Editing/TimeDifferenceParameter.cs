using System;
using System.Globalization;
using System.Threading.Tasks;
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// A time difference from zero up to the parameter's Max (when it reads as a time span),
    /// else up to DefaultMax; written as a TimeSpan.
    /// </summary>
    public class TimeDifferenceParameter : EditableParameter<TimeSpan?>
    {
        /// <summary>
        /// The greatest difference the screen's wheels (hours, minutes, seconds, milliseconds) show.
        /// </summary>
        public static readonly TimeSpan DefaultMax = new TimeSpan(0, 23, 59, 59, 999);

        public TimeDifferenceParameter(IDeviceConnection connection, IDeviceParameter parameter, byte? index)
            : base(connection, parameter, index)
        {
            Max = TimeSpan.TryParse(parameter.Max, CultureInfo.InvariantCulture, out var max) ? max : DefaultMax;
        }

        public TimeSpan Max { get; }

        public override bool IsValid(TimeSpan? value)
        {
            return value.HasValue && value.Value >= TimeSpan.Zero && value.Value <= Max;
        }

        protected override TimeSpan? FromDevice(IDeviceParameterValue value)
        {
            if (value?.ValueAsTimeSpan != null)
            {
                return value.ValueAsTimeSpan;
            }

            return TimeSpan.TryParse(value?.ValueAsString, CultureInfo.InvariantCulture, out var span) ? span : null;
        }

        protected override Task<int> SetAsync(IDevice device, IDeviceParameter parameter, IDeviceParameterValue element, TimeSpan? value)
        {
            return device.SetParameterValueAsync(parameter, element, valueAsTimeSpan: value);
        }
    }
}
