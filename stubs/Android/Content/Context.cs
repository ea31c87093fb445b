// Stands in for Android.Content.Context and ContextWrapper of Mono.Android.
using System;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;

namespace Android.Content
{
    /// <summary>Access to the app's resources, system services, broadcasts and activities.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string WifiService = "wifi";
        public const string ConnectivityService = "connectivity";
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string VibratorService = "vibrator";

        public virtual Resources Resources => Resources.App;

        public Resources.Theme Theme => Resources.AppTheme;

        public PackageManager PackageManager => PackageManager.Instance;

        public string PackageName => ResourceTable.PackageName;

        /// <summary>The app's private cache folder, under the phone's DataDirectory.</summary>
        public Java.IO.File CacheDir => new Java.IO.File(System.IO.Path.Combine(Device.DataDirectory, "cache"));

        /// <summary>The service named; null for a name the phone does not know.</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
                return new Views.LayoutInflater(this);
            return SystemServices.Get(name);
        }

        /// <summary>Registers the receiver; a sticky broadcast matching the filter is delivered at once.</summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => Broadcasts.Register(this, receiver, filter);

        public void UnregisterReceiver(BroadcastReceiver receiver) => Broadcasts.Unregister(receiver);

        public virtual void StartActivity(Intent intent) => AppHost.StartActivity(this, intent);

        public string GetString(int resId) => Resources.GetString(resId);
    }

    /// <summary>A context that hands its work to a base context.</summary>
    public class ContextWrapper : Context
    {
    }
}
