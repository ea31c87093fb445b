/*
 * Implements IWifiConnector on top of Android's WifiManager and ConnectivityManager.
 * InitializeAsync registers broadcast receivers for scan results and for network and supplicant
 * state changes, and DeinitializeAsync unregisters them, so the two are called in that order.
 * Connected and disconnected broadcasts surface as WifiNetworkStateChanged. ForceWifiConnection
 * requests a Wi-Fi network and, once it is available, binds the whole process to it; when no Wi-Fi
 * network with an address is present, it clears that binding. The remaining members read the
 * current connection, or remove saved networks and disconnect.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using WLCP.Core.Logger;
using WLCP.Common.Source.Adapter.WifiConnection;
using SupplicantState = Android.Net.Wifi.SupplicantState;
using System.Threading;

namespace WLCP.Android.Adapter.WifiConnection
{
    public class WifiHandler : IWifiConnector
    {
        private class NewWifiStateReceiver : BroadcastReceiver
        {
            public event EventHandler<bool> ConnectionStateChanged;

            public override void OnReceive(Context context, Intent intent)
            {
                // Broadcasts that carry no NetworkInfo extra are ignored.
                if (!(intent.GetParcelableExtra(WifiManager.ExtraNetworkInfo) is NetworkInfo networkInfo))
                {
                    return;
                }

                NetworkInfo.DetailedState networkState = networkInfo.GetDetailedState();
                // Only the Connected and Disconnected states are forwarded; intermediate states
                // such as connecting are dropped. The bool argument is always false.
                if (networkState == NetworkInfo.DetailedState.Connected ||
                    networkState == NetworkInfo.DetailedState.Disconnected)
                {
                    ConnectionStateChanged?.Invoke(this, false);
                }
            }
        }

        private class NewWifiScanReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
            }
        }
        readonly WifiManager _wifiManager;
        private readonly Context _context;

        private global::Android.Net.ConnectivityManager _connectivityManager;
        private readonly NewWifiScanReceiver _wifiScanReceiver;
        private readonly NewWifiStateReceiver _wifiStateReceiver;
        private readonly ILogger _logger;
        private InternalNetworkCallback _networkCallback;

        public bool IsConnected { get; set; }


        public WifiHandler(Context context, ILoggerFactory loggerFactory)
        {
            _context = context;
            _wifiManager = (WifiManager)_context.GetSystemService(Context.WifiService);
            _connectivityManager = (global::Android.Net.ConnectivityManager)_context.GetSystemService(Context.ConnectivityService);
            _wifiScanReceiver = new NewWifiScanReceiver();
            _wifiStateReceiver = new NewWifiStateReceiver();
            _wifiStateReceiver.ConnectionStateChanged += _wifiStateReceiver_ConnectionStateChanged;

            _logger = loggerFactory.Create(nameof(WifiHandler), true);
            IsConnected = false;
        }

        private void _wifiStateReceiver_ConnectionStateChanged(object sender, bool e)
        {
            // Invoked with a null check, so a state broadcast arriving before anything
            // subscribes to WifiNetworkStateChanged is ignored.
            WifiNetworkStateChanged?.Invoke(sender, null);
        }

        public bool IsWifiAvailable => _wifiManager != null && _wifiManager.IsWifiEnabled;

        /// <summary>
        /// An IpAddress of 0 means the Wi-Fi connection has no IPv4 address yet.
        /// </summary>
        public bool HasIpAddress => _wifiManager != null && (_wifiManager.ConnectionInfo.IpAddress != 0);

        public event ChangedEventHandler WifiNetworkStateChanged;

        public async Task<bool> ForceWifiConnectionAsync()
        {
            try
            {
                return ForceWifiConnection();
            }
            catch (Exception)
            {
                return false;
            }

        }

        public bool ForceWifiConnection()
        {
            try
            {
                // NetworkId is -1 when the device is not associated with any network; it is null
                // only when _wifiManager is null.
                int? connectedNetworkId = _wifiManager?.ConnectionInfo.NetworkId;
                NetworkRequest.Builder builder = new NetworkRequest.Builder();

                if (connectedNetworkId != null && connectedNetworkId != -1 && HasIpAddress)
                {
                    builder.AddTransportType(TransportType.Wifi);
                    // A new callback is registered on every successful call; the previous one is
                    // unregistered first.
                    if (_networkCallback != null)
                    {
                        _connectivityManager.UnregisterNetworkCallback(_networkCallback);
                        _networkCallback = null;
                    }
                    _networkCallback = new InternalNetworkCallback(_connectivityManager);
                    // RequestNetwork returns at once and the process is bound later, in
                    // InternalNetworkCallback.OnAvailable. A true result therefore means the
                    // request was made, not that traffic already goes over Wi-Fi.
                    _connectivityManager.RequestNetwork(builder.Build(), _networkCallback);

                    return true;
                }
                else
                {
                    // Passing null removes any earlier binding, so traffic again follows the
                    // system's default network.
                    _connectivityManager.BindProcessToNetwork(null);
                    return false;
                }

            }
            catch (Exception)
            {
                // Any exception, including one from a system call, is reported as false rather
                // than thrown.
                return false;
            }
        }
        public async Task InitializeAsync()
        {
            _context.RegisterReceiver(_wifiScanReceiver, new IntentFilter(WifiManager.ScanResultsAvailableAction));

            IntentFilter filter = new IntentFilter();
            filter.AddAction(WifiManager.NetworkStateChangedAction);
            filter.AddAction(WifiManager.SupplicantStateChangedAction);

            _context.RegisterReceiver(_wifiStateReceiver, filter);


        }

        public async Task DeinitializeAsync()
        {
            // Each receiver is unregistered on its own, so a failure on one is logged and the
            // other is still attempted. Calling this before InitializeAsync only produces logged
            // warnings.
            UnregisterReceiver(_wifiScanReceiver);
            UnregisterReceiver(_wifiStateReceiver);
        }

        private void UnregisterReceiver(BroadcastReceiver receiver)
        {
            try
            {
                _context.UnregisterReceiver(receiver);
            }
            catch (Exception e)
            {
                _logger.Warning("failed to unregister receiver", e);
            }
        }


        public string GetCurrentSsid()
        {
            // The name comes from the saved configuration whose NetworkId matches the current
            // connection, with ConnectionInfo.SSID as the fallback. If several configurations
            // match, the last one wins.
            var currentConnectionInfo = _wifiManager.ConnectionInfo;
            string currentWifiName = "";
            var configuredWifiNetworks = _wifiManager.ConfiguredNetworks;

            if (configuredWifiNetworks != null)
            {
                foreach (var network in configuredWifiNetworks)
                {
                    if (network.NetworkId == currentConnectionInfo.NetworkId)
                    {
                        // Android reports SSIDs wrapped in double quotes, and Trim removes them;
                        // for example, a quoted "Lab" becomes Lab.
                        currentWifiName = network.Ssid.Trim('"');
                    }
                }

                if (currentWifiName.Length == 0)
                    return _wifiManager.ConnectionInfo.SSID.Trim('"');
                else
                    return currentWifiName;
            }
            else
            {
                return _wifiManager.ConnectionInfo.SSID.Trim('"');
            }
        }

        public async Task DisconnectFromNetworkAsync(IWifiNetwork network, CancellationToken token)
        {
            // Acts only when the connected BSSID equals the network's BSSID under ordinal
            // comparison. A null ConnectionInfo never matches a non-null Bssid.
            if (string.CompareOrdinal(_wifiManager.ConnectionInfo?.BSSID, network.Bssid) == 0)
            {
                if (_wifiManager.ConnectionInfo != null)
                {
                    _wifiManager.RemoveNetwork(_wifiManager.ConnectionInfo.NetworkId);
                }
                _wifiManager.SaveConfiguration();
                _wifiManager.Disconnect();
                // The task completes only five seconds after the disconnect request.
                await Task.Delay(5000);
            }
        }

        public void DisconnectFromCurrentNetwork()
        {

            // Removes every saved network, not only the current one. A null ConfiguredNetworks
            // list counts as empty.
            foreach (var network in _wifiManager.ConfiguredNetworks ?? new WifiConfiguration[0])
            {
                _wifiManager.RemoveNetwork(network.NetworkId);
            }
            _wifiManager.Disconnect();
        }

        public void DisconnectWifi()
        {
            _wifiManager.Disconnect();
        }

        private class InternalNetworkCallback : ConnectivityManager.NetworkCallback
        {
            private ConnectivityManager _cm;

            public InternalNetworkCallback(ConnectivityManager cm)
            {
                this._cm = cm;
            }

            public override void OnAvailable(global::Android.Net.Network network)
            {
                // Binds the whole process to the network once it becomes available, so later
                // sockets use it even when another network is the system default.
                _cm.BindProcessToNetwork(network);
            }
        }
    }
}
