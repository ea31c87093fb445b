/*
 * A plain mutable holder for a discovered device's name, IP and MAC strings.
 */
namespace GARDEZO.Core.Communication.Discovery
{
    public class DiscoveredDevice
    {
        #region Properties

        public string Name { get; set; }
        public string Ip { get; set; }
        public string Mac { get; set; }

        #endregion
    }
}
