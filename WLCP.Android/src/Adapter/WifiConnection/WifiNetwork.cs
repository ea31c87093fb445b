/*
 * Wraps one scan result as an IWifiNetwork. The encryption type is derived once, at construction,
 * while the connection status is checked live against WifiManager on each read.
 */
using System;
using Android.Net.Wifi;
using WLCP.Common.Source.Adapter.WifiConnection;

namespace WLCP.Android.Adapter.WifiConnection
{
    public class WifiNetwork : IWifiNetwork
    {
        private const string EncryptionWep = "WEP";
        private const string EncryptionWpa = "WPA";
        private readonly ScanResult _scanResult;
        private readonly WifiManager _wifiManager;

        public WifiNetwork(WifiManager wifiManager, ScanResult scanResult)
        {
            _wifiManager = wifiManager;
            _scanResult = scanResult;

            CheckEncryption(_scanResult);
        }

        private void CheckEncryption(ScanResult scanResult)
        {
            // WEP is tested first, so a capability string naming both counts as WEP. For example,
            // [WPA2-PSK-CCMP][ESS] contains WPA and gives Wpa, while an open network leaves
            // Encryption at the enum default.
            if (scanResult.Capabilities.Contains(EncryptionWep))
                Encryption = NetWorkEncryption.Wep;
            else if (scanResult.Capabilities.Contains(EncryptionWpa))
                Encryption = NetWorkEncryption.Wpa;
        }

        public string Ssid => _scanResult.Ssid;

        public string Bssid => _scanResult.Bssid;

        public bool IsConnected
        {
            get
            {
                bool isConnected = false;
                var connectionInfo = _wifiManager.ConnectionInfo;

                if (connectionInfo != null)
                {
                    // Connected means the current BSSID matches this result's BSSID exactly and
                    // the supplicant has reached the Completed state.
                    isConnected = string.CompareOrdinal(connectionInfo.BSSID, _scanResult.Bssid) == 0 &&
                                connectionInfo.SupplicantState == SupplicantState.Completed;
                }

                return isConnected;
            }
        }

        public NetWorkEncryption Encryption { get; private set; }
    }
}
