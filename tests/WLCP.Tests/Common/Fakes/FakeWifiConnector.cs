using System;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Common.Source.Adapter.WifiConnection;

namespace WLCP.Tests.Common.Fakes
{
    /// <summary>
    /// Stands in for the Android WifiHandler: a phone joined to the network Ssid (null: Wi-Fi off).
    /// </summary>
    public class FakeWifiConnector : IWifiConnector
    {
        public string Ssid { get; set; } = "DRIVE-AP";

        public bool IsInitialized { get; private set; }

        public bool IsConnected { get; set; }

        public bool IsWifiAvailable => Ssid != null;

        public bool HasIpAddress => Ssid != null;

        public event ChangedEventHandler WifiNetworkStateChanged;

        /// <summary>
        /// Joins another network (null: leaves Wi-Fi) and raises the state event as Android does.
        /// </summary>
        public void ChangeNetwork(string ssid)
        {
            Ssid = ssid;
            WifiNetworkStateChanged?.Invoke(this, null);
        }

        public Task<bool> ForceWifiConnectionAsync() => Task.FromResult(ForceWifiConnection());

        public bool ForceWifiConnection() => HasIpAddress;

        public Task InitializeAsync()
        {
            IsInitialized = true;
            return Task.CompletedTask;
        }

        public Task DeinitializeAsync()
        {
            IsInitialized = false;
            return Task.CompletedTask;
        }

        public string GetCurrentSsid() => Ssid ?? string.Empty;

        public Task DisconnectFromNetworkAsync(IWifiNetwork network, CancellationToken token) => Task.CompletedTask;

        public void DisconnectFromCurrentNetwork() => Ssid = null;

        public void DisconnectWifi() => Ssid = null;
    }
}
