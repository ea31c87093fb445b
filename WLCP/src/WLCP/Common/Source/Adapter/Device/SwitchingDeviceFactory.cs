using System.Collections.Generic;
using System.Threading.Tasks;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Adapter.Device
{
    /// <summary>
    /// Creates the simulated drive for the address SimulationAddress and a real drive for any
    /// other address; each device is released by the factory that created it.
    /// </summary>
    public class SwitchingDeviceFactory : IDeviceFactory
    {
        /// <summary>
        /// The address that selects the simulated drive (demo mode).
        /// </summary>
        public const string SimulationAddress = "simulation";

        private readonly IDeviceFactory _deviceFactory;
        private readonly IDeviceFactory _simulationFactory;
        private readonly Dictionary<IDevice, IDeviceFactory> _creators = new Dictionary<IDevice, IDeviceFactory>();

        public SwitchingDeviceFactory(IDeviceFactory device, IDeviceFactory simulation)
        {
            _deviceFactory = device;
            _simulationFactory = simulation;
        }

        /// <summary>
        /// The language the drives deliver their texts in; set on both factories.
        /// </summary>
        public Language DeviceLanguage
        {
            get => _deviceFactory.DeviceLanguage;
            set
            {
                _deviceFactory.DeviceLanguage = value;
                _simulationFactory.DeviceLanguage = value;
            }
        }

        public async Task<IDevice> CreateAsync(string address = "10.0.0.1")
        {
            var factory = address == SimulationAddress ? _simulationFactory : _deviceFactory;
            var device = await factory.CreateAsync(address);
            if (device != null)
            {
                lock (_creators)
                {
                    _creators[device] = factory;
                }
            }

            return device;
        }

        public async Task DisposeAsync(IDevice device)
        {
            if (device == null)
            {
                return;
            }

            IDeviceFactory factory;
            lock (_creators)
            {
                if (!_creators.TryGetValue(device, out factory))
                {
                    return;
                }

                _creators.Remove(device);
            }

            await factory.DisposeAsync(device);
        }
    }
}
