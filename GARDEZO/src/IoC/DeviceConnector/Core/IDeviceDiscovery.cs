using GARDEZO.Core.Device.Identification;
using System.Collections.Generic;

namespace GARDEZO.IoC.DeviceConnector.Core
{
    /// <summary>
    /// Device detection
    /// </summary>
    public interface IDeviceDiscovery
    {
        /// <summary>
        /// Perform devices scan of the network
        /// </summary>
        /// <param name="timeout">Scan timeout (0 for default)</param>
        /// <param name="medias">Medias to scan</param>
        /// <returns>List of found devices</returns>
        IList<IDiscoveryResult> Discover(int timeout = 0, params MediaType[] medias);

        /// <summary>
        /// Perform devices scan of the network
        /// </summary>
        /// <param name="medias">Medias to scan</param>
        /// <returns>List of found devices</returns>
        IList<IDiscoveryResult> Discover(params MediaType[] medias);
    }
}
