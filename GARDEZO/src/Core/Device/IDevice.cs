using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Device.Identification;

namespace GARDEZO.Core.Device
{
    /// <summary>
    /// The interface for Device.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// Gets the DeviceInfo.
        /// </summary>
        IDeviceInfoService DeviceInfo { get; }

        /// <summary>
        /// Gets the DeviceConnection.
        /// </summary>
        IDeviceConnection Connection { get; }
    }
}
