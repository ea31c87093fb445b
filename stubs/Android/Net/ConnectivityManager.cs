// Stands in for Android.Net (ConnectivityManager, NetworkRequest, TransportType, Network, NetworkInfo, Uri) of Mono.Android.
using Android.Host;
using Android.OS;

namespace Android.Net
{
    /// <summary>The phone's network connections.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>The network the process is bound to, or null.</summary>
        internal Network BoundNetwork { get; private set; }

        /// <summary>The callback is told of the Wi-Fi network when the phone has one.</summary>
        public void RequestNetwork(NetworkRequest request, NetworkCallback networkCallback)
        {
            if (!string.IsNullOrEmpty(Device.WifiSsid))
                MainThread.Post(() => networkCallback.OnAvailable(new Network()));
        }

        /// <summary>The stand-in keeps no callbacks, so there is none to drop.</summary>
        public void UnregisterNetworkCallback(NetworkCallback networkCallback)
        {
        }

        public bool BindProcessToNetwork(Network network)
        {
            BoundNetwork = network;
            return true;
        }

        /// <summary>Told when a requested network becomes available.</summary>
        public class NetworkCallback : Java.Lang.Object
        {
            public virtual void OnAvailable(Network network)
            {
            }
        }
    }

    /// <summary>What kind of network is wanted.</summary>
    public class NetworkRequest : Java.Lang.Object
    {
        /// <summary>Builds a NetworkRequest.</summary>
        public class Builder : Java.Lang.Object
        {
            public Builder AddTransportType(TransportType transportType) => this;

            public NetworkRequest Build() => new NetworkRequest();
        }
    }

    /// <summary>Network transports.</summary>
    public enum TransportType
    {
        Cellular = 0,
        Wifi = 1
    }

    /// <summary>A network.</summary>
    public class Network : Java.Lang.Object
    {
    }

    /// <summary>The state of a network connection.</summary>
    public class NetworkInfo : Java.Lang.Object, IParcelable
    {
        private readonly DetailedState _state;

        internal NetworkInfo(DetailedState state)
        {
            _state = state;
        }

        public DetailedState GetDetailedState() => _state;

        /// <summary>Connection states (a Java enum: one instance per value).</summary>
        public sealed class DetailedState : Java.Lang.Object
        {
            private readonly string _name;

            private DetailedState(string name)
            {
                _name = name;
            }

            public static DetailedState Connected { get; } = new DetailedState("CONNECTED");

            public static DetailedState Disconnected { get; } = new DetailedState("DISCONNECTED");

            public override string ToString() => _name;
        }
    }

    /// <summary>A resource address.</summary>
    public class Uri : Java.Lang.Object, IParcelable
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _text;
    }
}
