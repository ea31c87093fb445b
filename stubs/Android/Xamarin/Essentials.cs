// Stands in for the parts of Xamarin.Essentials the app calls: Connectivity.NetworkAccess and Browser.OpenAsync.
using System;
using System.Threading.Tasks;
using Android.Host;

namespace Xamarin.Essentials
{
    /// <summary>The phone's network access.</summary>
    public static class Connectivity
    {
        /// <summary>Internet when Device.InternetAccess, else none.</summary>
        public static NetworkAccess NetworkAccess => Device.InternetAccess ? NetworkAccess.Internet : NetworkAccess.None;
    }

    /// <summary>Levels of network access.</summary>
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    /// <summary>Opens web pages; each address opened is kept in Device.OpenedUris.</summary>
    public static class Browser
    {
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            Device.OpenedUris.Add(uri.ToString());
            return Task.CompletedTask;
        }
    }

    /// <summary>Where a page opens.</summary>
    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1
    }
}
