using System;
using GARDEZO.API.Common;
using GARDEZO.API.V0;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Info;
using GARDEZO.IoC.DeviceConnector.Core;
using GARDEZO.Core.Platform;
using GARDEZO.Core.Drive;
using GARDEZO.Core.Common.Communication;
using LayerEnum = GARDEZO.IoC.DeviceConnector.TransportLayer;
using GARDEZO.API.Common.Mapping;


namespace GARDEZO.API
{
    /// <summary>
    ///     GARDEZO API version 0.x (used in MotoTune).
    /// </summary>
    [Obsolete("GARDEZO.API.API0 is obsolete. Use GARDEZO.API.API1 instead!")]
    public static class API0
    {
        /// <summary>
        ///     Provides access to the functionality related to a device connection.
        /// </summary>
        public static API0DeviceConnector DeviceConnector = new API0DeviceConnector();

        /// <summary>
        ///     Provides access to helper utilities.
        /// </summary>
        public static Utils Utils = new Utils();
    }

    /// <summary>
    /// Version 0 connector that wraps each core drive in a Device mapping object.
    /// </summary>
    public class API0DeviceConnector : DeviceConnector<V0.Device>
    {
        internal API0DeviceConnector() : base()
        {
        }

        protected override V0.Device CreateDrive(IDrive original)
        {
            return new V0.Device(original);
        }

        /// <summary>
        /// A null device is ignored; otherwise the wrapped core drive, not the wrapper, is handed
        /// to the factory.
        /// </summary>
        protected override void DisposeDrive(IDeviceFactory factory, V0.Device device)
        {
            if (device != null)
            {
                factory.Dispose(device.OriginalObject);
            }
        }
    }
}
