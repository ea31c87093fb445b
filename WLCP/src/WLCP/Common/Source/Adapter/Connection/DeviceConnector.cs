using System;
using System.Threading.Tasks;
using WLCP.Common.Source.Adapter.Device;
using WLCP.Common.Source.Adapter.WifiConnection;
using WLCP.Core.Device;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.Adapter.Connection
{
    /// <summary>
    /// IDeviceConnector over a device factory. A real drive is reached over the phone's Wi-Fi: the
    /// connector routes the app's traffic there before connecting, marks IWifiConnector.IsConnected
    /// while the drive is connected, and follows the Wi-Fi state while it is.
    /// </summary>
    public class DeviceConnector : IDeviceConnector
    {
        private readonly IDeviceFactory _factory;
        private readonly ILogger _logger;
        private readonly IWifiConnector _wifi;

        public DeviceConnector(IDeviceFactory factory, ILogger logger, IWifiConnector wifi)
        {
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
            _logger = logger;
            _wifi = wifi;
            _wifi.WifiNetworkStateChanged += OnWifiNetworkStateChanged;
        }

        public IDevice ConnectedDevice { get; private set; }

        public string Address { get; private set; }

        private bool IsRealDriveConnected => ConnectedDevice != null && Address != SwitchingDeviceFactory.SimulationAddress;

        public async Task<bool> ConnectAsync(string address)
        {
            await DisconnectAsync();

            var isRealDrive = address != SwitchingDeviceFactory.SimulationAddress;
            if (isRealDrive)
            {
                await _wifi.ForceWifiConnectionAsync();
            }

            IDevice device;
            try
            {
                device = await _factory.CreateAsync(address);
            }
            catch (Exception e)
            {
                _logger?.Error($"Could not connect to {address}", e);
                return false;
            }

            if (device == null)
            {
                return false;
            }

            ConnectedDevice = device;
            Address = address;
            _wifi.IsConnected = isRealDrive;
            _logger?.Info($"Connected to {address}");
            return true;
        }

        public async Task DisconnectAsync()
        {
            var device = ConnectedDevice;
            if (device == null)
            {
                return;
            }

            ConnectedDevice = null;
            Address = null;
            _wifi.IsConnected = false;

            try
            {
                await device.CloseConnectionAsync();
                device.Dispose();
                await _factory.DisposeAsync(device);
            }
            catch (Exception e)
            {
                _logger?.Warning("Disconnecting the drive failed", e);
            }
        }

        /// <summary>
        /// While a real drive is connected, a Wi-Fi network that comes back is routed to again,
        /// and a lost one clears IWifiConnector.IsConnected.
        /// </summary>
        private void OnWifiNetworkStateChanged(object sender, EventArgs e)
        {
            if (!IsRealDriveConnected)
            {
                return;
            }

            _wifi.IsConnected = _wifi.HasIpAddress && _wifi.ForceWifiConnection();
        }
    }
}
