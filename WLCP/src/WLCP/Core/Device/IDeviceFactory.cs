using System.Threading.Tasks;

namespace WLCP.Core.Device
{
    /// <summary>
    /// Creates and releases connected devices.
    /// </summary>
    public interface IDeviceFactory
    {
        Language DeviceLanguage { get; set; }

        Task<IDevice> CreateAsync(string address = "10.0.0.1");

        Task DisposeAsync(IDevice device);
    }
}
