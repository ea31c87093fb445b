// Stands in for Android's system services and broadcast delivery: one instance of each service, receivers told on the UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;

namespace Android.Host
{
    /// <summary>The phone's system services, by Context service name.</summary>
    internal static class SystemServices
    {
        private static readonly Dictionary<string, Java.Lang.Object> Services = new Dictionary<string, Java.Lang.Object>
        {
            [Context.WifiService] = new WifiManager(),
            [Context.ConnectivityService] = new ConnectivityManager(),
            [Context.InputMethodService] = new Views.InputMethods.InputMethodManager(),
            [Context.NotificationService] = new App.NotificationManager(),
            [Context.VibratorService] = new OS.Vibrator()
        };

        internal static Java.Lang.Object Get(string name) => Services.TryGetValue(name, out var service) ? service : null;
    }

    /// <summary>Registered broadcast receivers; the Wi-Fi state broadcast is sticky, as on Android.</summary>
    public static class Broadcasts
    {
        private static readonly List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> Receivers =
            new List<(Context, BroadcastReceiver, IntentFilter)>();

        internal static Intent Register(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            Receivers.Add((context, receiver, filter));
            if (!filter.Matches(WifiManager.NetworkStateChangedAction))
                return null;
            var sticky = NetworkStateIntent();
            MainThread.Post(() => receiver.OnReceive(context, sticky));
            return sticky;
        }

        internal static void Unregister(BroadcastReceiver receiver)
        {
            if (Receivers.RemoveAll(r => r.Receiver == receiver) == 0)
                throw new ArgumentException("Receiver not registered: " + receiver);
        }

        /// <summary>Delivers the intent to every receiver whose filter has its action, on the UI thread.</summary>
        public static void Send(Intent intent)
        {
            foreach (var entry in Receivers.Where(r => r.Filter.Matches(intent.Action)).ToList())
                MainThread.Post(() => entry.Receiver.OnReceive(entry.Context, intent));
        }

        /// <summary>Joins the phone to the named Wi-Fi network (null: off) and tells the receivers.</summary>
        public static void ChangeWifi(string ssid)
        {
            Device.WifiSsid = ssid;
            Send(NetworkStateIntent());
        }

        private static Intent NetworkStateIntent()
        {
            var state = string.IsNullOrEmpty(Device.WifiSsid) ? NetworkInfo.DetailedState.Disconnected : NetworkInfo.DetailedState.Connected;
            return new Intent(WifiManager.NetworkStateChangedAction).PutExtra(WifiManager.ExtraNetworkInfo, new NetworkInfo(state));
        }
    }
}
