using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// One value recorded with an alarm, as its details show it; the value carries the unit.
    /// </summary>
    public class AlarmParameterAccessor
    {
        public AlarmParameterAccessor(IDeviceAlarmParameter parameter)
        {
            Name = parameter.Name;
            Value = string.IsNullOrEmpty(parameter.Unit) ? parameter.Value : $"{parameter.Value} {parameter.Unit}";
        }

        public string Name { get; }

        public string Value { get; }
    }
}
