// Stands in for the phone itself: its storage folder, Wi-Fi network, internet link and the things the app sent out.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Host
{
    /// <summary>
    /// Settings of the stand-in phone. Each reads an environment variable first, so a run can point
    /// it elsewhere; tests may set the properties directly.
    /// </summary>
    public static class Device
    {
        private static string _dataDirectory = Environment.GetEnvironmentVariable("ANDROID_STUB_DATA")
            ?? Path.Combine(Path.GetTempPath(), "android-stub");

        /// <summary>Folder holding the app's private files and shared preferences (ANDROID_STUB_DATA).</summary>
        public static string DataDirectory
        {
            get
            {
                Directory.CreateDirectory(_dataDirectory);
                return _dataDirectory;
            }
            set => _dataDirectory = value;
        }

        /// <summary>Shared storage ("sdcard"), under DataDirectory.</summary>
        public static string ExternalStorageDirectory
        {
            get
            {
                var path = Path.Combine(DataDirectory, "sdcard");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Name of the Wi-Fi network the phone is joined to (ANDROID_STUB_WIFI_SSID); null or empty
        /// means Wi-Fi is off.
        /// </summary>
        public static string WifiSsid { get; set; } = Environment.GetEnvironmentVariable("ANDROID_STUB_WIFI_SSID") ?? "AndroidWifi";

        /// <summary>Whether the phone reaches the internet (ANDROID_STUB_INTERNET=0 turns it off).</summary>
        public static bool InternetAccess { get; set; } = Environment.GetEnvironmentVariable("ANDROID_STUB_INTERNET") != "0";

        /// <summary>
        /// Folder the file picker picks from (ANDROID_STUB_PICK_DIR); by default the Download folder
        /// of shared storage.
        /// </summary>
        public static string FilePickerDirectory { get; set; } = Environment.GetEnvironmentVariable("ANDROID_STUB_PICK_DIR");

        /// <summary>Folder of the app's Android resources (ANDROID_STUB_RESOURCES); found beside the app when unset.</summary>
        public static string ResourceDirectory { get; set; } = Environment.GetEnvironmentVariable("ANDROID_STUB_RESOURCES");

        /// <summary>Runtime permissions the user has allowed.</summary>
        public static HashSet<string> GrantedPermissions { get; } = new HashSet<string>();

        /// <summary>How often the app vibrated.</summary>
        public static int Vibrations { get; internal set; }

        /// <summary>Addresses the app opened in the browser.</summary>
        public static List<string> OpenedUris { get; } = new List<string>();

        /// <summary>Intents the app sent to other apps (share, chooser).</summary>
        public static List<Content.Intent> ExternalIntents { get; } = new List<Content.Intent>();

        /// <summary>Notifications posted, by id.</summary>
        public static Dictionary<int, App.Notification> Notifications { get; } = new Dictionary<int, App.Notification>();
    }
}
