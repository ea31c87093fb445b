using GARDEZO.API.Common;
using GARDEZO.Core.Common.Communication;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Info;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Drive;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Platform;
using GARDEZO.IoC.DeviceConnector.Core;
using LayerEnum = GARDEZO.IoC.DeviceConnector.TransportLayer;

namespace GARDEZO.API
{
    /// <summary>
    ///     GARDEZO API version 1.x.
    /// </summary>
    public static class API1
    {
        /// <summary>
        ///     Provides access to the functionality related to a device connection.
        /// </summary>
        public static APIDeviceConnector DeviceConnector = new APIDeviceConnector();

        /// <summary>
        ///     Provides access to helper utilities.
        /// </summary>
        public static Utils Utils = new Utils();
    }

    /// <summary>
    /// Version 1 connector that hands out the core drive itself with no wrapper.
    /// </summary>
    public class APIDeviceConnector : DeviceConnector<Core.Drive.IDrive>
    {
        internal APIDeviceConnector() : base()
        {
        }

        /// <summary>
        /// Returns the core object as is, so callers work directly on the factory's drive.
        /// </summary>
        protected override IDrive CreateDrive(IDrive original)
        {
            return original;
        }

        /// <summary>
        /// A null device is ignored, so disposing an unset reference does nothing.
        /// </summary>
        protected override void DisposeDrive(IDeviceFactory factory, IDrive device)
        {
            if (device != null)
            {
                factory.Dispose(device);
            }
        }
    }
}
