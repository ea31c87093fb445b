/*
 * Plain data holder for one alarm parameter; outside this assembly only Value can be set, while
 * every other property is filled internally.
 */
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.Simulator
{
    public class DeviceAlarmParameter : IDeviceAlarmParameter
    {
        public string Name { get; internal set; }

        public string Unit { get; internal set; }

        public string Value { get; set; }

        public bool IsReadOnly { get; internal set; }

        public string HelpText { get; internal set; }

        public string Identifier { get; internal set; }

        public bool IsString { get; internal set; }
    }
}
