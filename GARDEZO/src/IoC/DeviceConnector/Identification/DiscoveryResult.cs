/*
 * Holds one discovery hit: the medium, the connection string that reaches the device, its
 * identity, and whether the medium was in use; setters are internal, so only this assembly fills
 * it in.
 */
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Device.Identification;

namespace GARDEZO.IoC.DeviceConnector.Identification
{
    public class DiscoveryResult : IDiscoveryResult
    {
        public bool MediaInUse { get; internal set; }

        public string Name { get; internal set; }

        public string SerialNumber { get; internal set; }

        public DeviceType DeviceType { get; internal set; }

        public MediaType MediaType { get; internal set; }

        public string DataLinkIdentification { get; internal set; }

        public string ConnectionString { get; internal set; }
    }
}
