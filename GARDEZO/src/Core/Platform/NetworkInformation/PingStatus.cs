using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.NetworkInformation
{
    /// <summary>
    /// Status of a ping; the values mirror <see cref="IPStatus"/>, which the platform's ping casts to it.
    /// </summary>
    [ComVisible(true)]
    public enum PingStatus
    {
        Unknown = IPStatus.Unknown,
        Success = IPStatus.Success,
        DestinationHostUnreachable = IPStatus.DestinationHostUnreachable,
        TimedOut = IPStatus.TimedOut
    }
}
