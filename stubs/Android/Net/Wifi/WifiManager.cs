// Stands in for Android.Net.Wifi (WifiManager, WifiInfo, WifiConfiguration, ScanResult, SupplicantState) of Mono.Android; the network name comes from Device.WifiSsid.
using System.Collections.Generic;
using Android.Host;

namespace Android.Net.Wifi
{
    /// <summary>The Wi-Fi radio: joined to the network Device.WifiSsid names, if any.</summary>
    public class WifiManager : Java.Lang.Object
    {
        public const string ExtraNetworkInfo = "networkInfo";
        public const string ScanResultsAvailableAction = "android.net.wifi.SCAN_RESULTS";
        public const string NetworkStateChangedAction = "android.net.wifi.STATE_CHANGE";
        public const string SupplicantStateChangedAction = "android.net.wifi.supplicant.STATE_CHANGE";

        private const int NetworkId = 1;
        private readonly HashSet<string> _removed = new HashSet<string>();

        private bool Joined => !string.IsNullOrEmpty(Device.WifiSsid) && !_removed.Contains(Device.WifiSsid);

        /// <summary>
        /// Wi-Fi counts as enabled only when a network name is set, unlike Android, where the radio
        /// can be on without a connection.
        /// </summary>
        public bool IsWifiEnabled => !string.IsNullOrEmpty(Device.WifiSsid);

        /// <summary>The current connection; SSIDs are quoted, as Android reports them.</summary>
        public WifiInfo ConnectionInfo => Joined
            ? new WifiInfo("\"" + Device.WifiSsid + "\"", "02:00:00:00:00:00", 0x0100007f, NetworkId, SupplicantState.Completed)
            : new WifiInfo("<unknown ssid>", null, 0, -1, SupplicantState.Disconnected);

        public IList<WifiConfiguration> ConfiguredNetworks => Joined
            ? new List<WifiConfiguration> { new WifiConfiguration { NetworkId = NetworkId, Ssid = "\"" + Device.WifiSsid + "\"" } }
            : new List<WifiConfiguration>();

        public bool RemoveNetwork(int netId)
        {
            if (netId != NetworkId || !Joined)
                return false;
            _removed.Add(Device.WifiSsid);
            return true;
        }

        /// <summary>
        /// Returns true and stores nothing.
        /// </summary>
        public bool SaveConfiguration() => true;

        /// <summary>
        /// Does nothing and returns true; on Android this drops the connection, while here
        /// ConnectionInfo still reports the network.
        /// </summary>
        public bool Disconnect() => true;
    }

    /// <summary>The current Wi-Fi connection.</summary>
    public class WifiInfo : Java.Lang.Object
    {
        internal WifiInfo(string ssid, string bssid, int ipAddress, int networkId, SupplicantState state)
        {
            SSID = ssid;
            BSSID = bssid;
            IpAddress = ipAddress;
            NetworkId = networkId;
            SupplicantState = state;
        }

        public string SSID { get; }

        public string BSSID { get; }

        public int IpAddress { get; }

        public int NetworkId { get; }

        public SupplicantState SupplicantState { get; }
    }

    /// <summary>A saved Wi-Fi network.</summary>
    public class WifiConfiguration : Java.Lang.Object
    {
        public int NetworkId { get; set; }

        public string Ssid { get; set; }
    }

    /// <summary>A network found by a scan.</summary>
    public class ScanResult : Java.Lang.Object
    {
        public string Capabilities { get; set; }

        public string Ssid { get; set; }

        public string Bssid { get; set; }
    }

    /// <summary>Supplicant states (a Java enum: one instance per value).</summary>
    public sealed class SupplicantState : Java.Lang.Object
    {
        private readonly string _name;

        private SupplicantState(string name)
        {
            _name = name;
        }

        public static SupplicantState Completed { get; } = new SupplicantState("COMPLETED");

        public static SupplicantState Disconnected { get; } = new SupplicantState("DISCONNECTED");

        public override string ToString() => _name;
    }
}
