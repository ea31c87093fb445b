/*
 * Plain data holder for an alarm parameter whose properties can be set only within the same
 * assembly.
 */
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.GARDEZO.Welvovia
{
    public class DeviceAlarmParameter : IDeviceAlarmParameter
    {
        public string Identifier { get; internal set; }
        public string Name { get; internal set; }
        public string Value { get; internal set; }
        public string Unit { get; internal set; }
        public string HelpText { get; internal set; }
        public bool IsString { get; internal set; }
        public bool IsReadOnly { get; internal set; }
    }
}
