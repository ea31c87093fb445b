using WLCP.Core.Device;

namespace WLCP.Core.Connection
{
    /// <summary>
    /// Holds the currently connected device.
    /// </summary>
    public interface IDeviceConnection
    {
        IDevice ConnectedDevice { get; }
    }
}
