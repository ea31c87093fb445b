/*
 * Provides a drive built on DriveBase with all services injected, so a drive can be assembled from
 * a connection and a logger alone, with the other services left null unless given.
 */
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Platform;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive;
using GARDEZO.Device.Base.Drive;
using GARDEZO.Core.Device;
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.IoC.DeviceConnector.Mock
{
    public class MockDrive : DriveBase
    {
        /// <summary>
        /// Only forwards its arguments to DriveBase, reordered so the connection and logger come
        /// first and the optional services default to null.
        /// </summary>
        public MockDrive(
            IDeviceConnection deviceConnection,
            ILogger logger,
            ICachedVariableValueService cachedVariableValueService = null,
            IDeviceControlInterface deviceControlInterface = null,
            IFaultDiagnostics faultDiagnostics = null,
            IDeviceInfoService deviceInfoService = null,
            IReferenceFactory referenceFactory = null)
            : base(cachedVariableValueService, deviceControlInterface, faultDiagnostics, deviceInfoService, deviceConnection, referenceFactory, logger)
        {
        }
    }
}
