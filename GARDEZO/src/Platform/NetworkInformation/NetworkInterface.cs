/*
 * Holds a snapshot of one network interface; the setters are internal, so only this assembly fills
 * it.
 */
namespace GARDEZO.Platform.NetworkInformation
{
    public class NetworkInterface : Core.Platform.NetworkInformation.INetworkInterface
    {
        public string Name { get; internal set; }
        public string IpAddress { get; internal set; }
        public bool IsUp { get; internal set; }

        public bool IsUsable
        {
            // Usable only when an address is present (null or empty fails) and the interface is
            // up.
            get { return !string.IsNullOrEmpty(IpAddress) && IsUp; }
        }
    }
}
