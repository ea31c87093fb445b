/*
 * Builds a drive object that hands the shared services to DriveBase. It keeps the data model,
 * wizard and file system services itself and exposes them through overridden properties.
 */
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Common.Reference;
using System;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Device.Base.Drive;
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Core.Variable;

namespace GARDEZO.Device.VLT.Common.Drive
{
    public class VLTDrive : DriveBase
    {
        readonly IDataModelService _dataModelService;
        readonly IWizardService _wizardService;
        readonly IFileSystemService _fileSystemService;

        /// <summary>
        /// The cached variable value service is handed to the base class. Any of the three locally
        /// kept services may be null, and only FileSystem checks for that.
        /// </summary>
        public VLTDrive(ICachedVariableValueService cachedVariableValueService, IDeviceControlInterface deviceControlInterface,
            IFaultDiagnostics faultDiagnostics, IDataModelService dataModelService, IDeviceInfoService deviceInfoService,
            IWizardService wizardService, IDeviceConnection deviceConnection, IReferenceFactory referenceFactory, 
            IFileSystemService fileSystemService, ILogger logger)
            : base(cachedVariableValueService, deviceControlInterface, faultDiagnostics, deviceInfoService,
                  deviceConnection, referenceFactory, logger)
        {
            _dataModelService = dataModelService;
            _wizardService = wizardService;
            _fileSystemService = fileSystemService;
        }

        public override IDataModelService DataModel => _dataModelService;

        public override IWizardService WizardService => _wizardService;

        /// <summary>
        /// A drive built without a file system service throws NotImplementedException here instead
        /// of returning null. Callers must either catch it or know that the service was supplied.
        /// </summary>
        public override IFileSystemService FileSystem
        {
            get
            {
                if(_fileSystemService != null) return _fileSystemService;
                throw new NotImplementedException();
            }
        }        
    }
}
