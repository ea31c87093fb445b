using System.Threading;
using System.Threading.Tasks;

namespace WLCP.Common.Source.Adapter.WifiConnection
{
    /// <summary>
    /// The phone's Wi-Fi. InitializeAsync starts the state events, DeinitializeAsync stops them.
    /// </summary>
    public interface IWifiConnector
    {
        /// <summary>
        /// True while the app talks to a real drive over Wi-Fi; kept by the device connector.
        /// </summary>
        bool IsConnected { get; set; }

        bool IsWifiAvailable { get; }

        bool HasIpAddress { get; }

        /// <summary>
        /// Raised when the Wi-Fi network connects or disconnects.
        /// </summary>
        event ChangedEventHandler WifiNetworkStateChanged;

        Task<bool> ForceWifiConnectionAsync();

        /// <summary>
        /// Routes the app's traffic over the joined Wi-Fi network (true), or releases that route
        /// when no Wi-Fi network with an address is joined (false).
        /// </summary>
        bool ForceWifiConnection();

        Task InitializeAsync();

        Task DeinitializeAsync();

        string GetCurrentSsid();

        Task DisconnectFromNetworkAsync(IWifiNetwork network, CancellationToken token);

        void DisconnectFromCurrentNetwork();

        void DisconnectWifi();
    }
}
