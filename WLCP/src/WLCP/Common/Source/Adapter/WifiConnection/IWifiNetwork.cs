namespace WLCP.Common.Source.Adapter.WifiConnection
{
    /// <summary>
    /// A Wi-Fi network the phone sees.
    /// </summary>
    public interface IWifiNetwork
    {
        string Ssid { get; }

        string Bssid { get; }

        bool IsConnected { get; }

        NetWorkEncryption Encryption { get; }
    }
}
