using GARDEZO.Safety;
using System;

namespace GARDEZO.IoC.DeviceConnector
{
    /// <summary>
    /// Utils
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Create empty safety configuration container for connecting to drive
        /// </summary>
        /// <param name="data">Use configuration data from this array if present.</param>
        /// <param name="initDefaults">Create empty container and default basic settings.</param>
        /// <param name="offset">Offset for reading data from data array.</param>
        public static GARDEZO.Core.Safety.IConfigurationDataContainer CreateConfigurationContainer(byte[] data = null, bool initDefaults = false, int offset = 0)
            => SafetyService.CreateConfigurationContainer(data, initDefaults, offset);

        /// <summary>
        /// Default container version
        /// </summary>        
        public static Version DefaultContainVersion
        {
            // Passes the value straight through from the safety service, so it always matches what
            // that service uses.
            get
            {
                return GARDEZO.Safety.SafetyService.DefaultContainerVersion;
            }
        }
    }
}
