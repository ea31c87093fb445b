namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// A Wi-Fi network as a list row shows it.
    /// </summary>
    public class WifiNetworkViewModel
    {
        public string Ssid { get; set; }

        public bool IsConnected { get; set; }
    }
}
