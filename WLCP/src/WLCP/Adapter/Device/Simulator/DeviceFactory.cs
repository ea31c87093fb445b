/*
 * Supplies a simulated device instead of connecting to hardware. CreateAsync wraps an Fc302Mock
 * that shares the factory's parser in a Device already marked Connected, and DisposeAsync only
 * waits about 100 ms.
 */
using System.Threading.Tasks;
using WLCP.Adapter.Device.Simulator.Model;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator
{
    public class DeviceFactory : IDeviceFactory
    {
        private readonly IXmlParser _xmlParser;
        public Language DeviceLanguage { get; set; }

        public DeviceFactory(IXmlParser xmlParser)
        {
            _xmlParser = xmlParser;
        }

        public Task<IDevice> CreateAsync(string address = "10.0.0.1")
        {
            // Each call builds a new mock, so devices from separate calls share no cached
            // parameters or groups.
            IMockDevice deviceMock = new Fc302Mock(_xmlParser);

            var device = new Device(deviceMock, _xmlParser) { Status = DeviceStatus.Connected };
            return Task.FromResult<IDevice>(device);
        }

        public async Task DisposeAsync(IDevice device)
        {
            await Task.Delay(100);
        }
    }

}
