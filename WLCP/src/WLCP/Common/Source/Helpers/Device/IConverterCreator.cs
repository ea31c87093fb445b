using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Device
{
    /// <summary>
    /// Makes the list row of a menu entry.
    /// </summary>
    public interface IConverterCreator
    {
        /// <summary>
        /// The row of the group or parameter; value is the parameter's value as read (or null).
        /// </summary>
        ParameterTypeConverter Create(IDeviceMenuItem item, IDeviceParameterValue value);
    }
}
