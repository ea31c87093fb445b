/*
 * Menu entry wrapping either a parameter group or a single parameter; whichever constructor is
 * used, the other property stays null.
 */
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.Simulator
{
    public class DeviceMenuItem : IDeviceMenuItem
    {
        public DeviceMenuItem(IDeviceParameterGroup group)
        {
            Group = group;
        }

        public DeviceMenuItem(IDeviceParameter parameter)
        {
            Parameter = parameter;
        }

        public IDeviceParameter Parameter { get; }

        public IDeviceParameterGroup Group { get; }
    }
}
