/*
 * Wraps either a parameter group or a single parameter as one menu entry; each constructor sets
 * only its own property, so the other one stays null.
 */
namespace WLCP.Adapter.Device.GARDEZO.Base
{
    public class DeviceMenuItem : WLCP.Core.Device.IDeviceMenuItem
    {
        #region Public constructor

        public DeviceMenuItem(WLCP.Core.Device.IDeviceParameterGroup group)
        {
            Group = group;
        }

        public DeviceMenuItem(WLCP.Core.Device.IDeviceParameter parameter)
        {
            Parameter = parameter;
        }

        #endregion Public constructor

        #region Public properties

        /// <summary>
        /// Null when the item was built from a group, so callers can tell the two kinds apart by
        /// which property is set.
        /// </summary>
        public WLCP.Core.Device.IDeviceParameter Parameter { get; }

        public WLCP.Core.Device.IDeviceParameterGroup Group { get; }

        #endregion Public properties
    }
}
