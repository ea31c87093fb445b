/*
 * Holds the drive's service objects, received through the constructor, and exposes them through
 * the DriveBase overrides. The connection, control interface, fault, identification, variable
 * cache, reference and logging dependencies go straight to the base constructor.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Drive.Application;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Firmware;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Drive.MonitoringService;
using GARDEZO.Core.Safety;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Device.Base.Drive;

namespace GARDEZO.Device.NXP
{
    public class NXPDrive : DriveBase
    {
        private readonly ISafetyService _safetyService;
        private readonly IApplicationUpdateService _applicationUpdateService;
        private readonly IFirmwareUpdateService _firmwareFlashService;
        private readonly IDataModelService _dataModelService;
        private readonly IMonitoringService _monitoringService;
        private readonly IDataloggerServiceFactory _dataloggerService;

        /// <summary>
        /// Services are stored without null checks, so a null argument makes the matching property
        /// return null, except for Datalogger.
        /// </summary>
        public NXPDrive(ICachedVariableValueService cachedVariableValueService, IDeviceControlInterface deviceControlInterface,
            IFaultDiagnostics faultDiagnostics, IDeviceInfoService deviceInfoService, IDataloggerServiceFactory dataloggerService,
            ISafetyService safetyService, IApplicationUpdateService applicationUpdateService, IFirmwareUpdateService firmwareFlashService,
            IDeviceConnection deviceConnection, IDataModelService dataModelService, IMonitoringService monitoringService,
            IReferenceFactory referenceFactory, ILogger logger) : base(cachedVariableValueService, deviceControlInterface, faultDiagnostics, deviceInfoService,
            deviceConnection, referenceFactory, logger)
        {
            _safetyService = safetyService;
            _applicationUpdateService = applicationUpdateService;
            _firmwareFlashService = firmwareFlashService;
            _dataModelService = dataModelService;
            _monitoringService = monitoringService;
            _dataloggerService = dataloggerService;
        }

        public override ISafetyService Safety => _safetyService;
        public override IApplicationUpdateService ApplicationUpdate => _applicationUpdateService;
        public override IFirmwareUpdateService FirmwareUpdate => _firmwareFlashService;
        public override IDataModelService DataModel => _dataModelService;
        public override IMonitoringService Monitoring => _monitoringService;
        /// <summary>
        /// A null datalogger factory falls back to the base class implementation.
        /// </summary>
        public override IDataloggerServiceFactory Datalogger => _dataloggerService ?? base.Datalogger;
    }
}
