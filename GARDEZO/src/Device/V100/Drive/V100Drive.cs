/*
 * Assembles a V100 drive on top of DriveBase. The services the base needs go to its constructor,
 * while the data table, data model, datalogger and file system services are kept here. These four
 * are returned through the overridden properties. The class holds no logic beyond passing the
 * injected services through.
 */
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Drive;

namespace GARDEZO.Device.V100.Drive
{
	public class V100Drive : DriveBase
	{
		private readonly ICachedDataTableService _dataTableService;
		private readonly IDataModelService _dataModelService;
        private readonly IDataloggerServiceFactory _datalogger;
        private readonly IFileSystemService _fileSystemService;
        
        public V100Drive(ICachedVariableValueService cachedVariableValueService, ICachedDataTableService dataTableService, IDeviceControlInterface deviceControlInterface, 
                IFaultDiagnostics faultDiagnostics, IDataModelService dataModelService, IDeviceInfoService deviceInfoService, IDataloggerServiceFactory datalogger, 
                IDeviceConnection deviceConnection, IFileSystemService fileSystemService, IReferenceFactory referenceFactory, ILogger logger)
        : base(cachedVariableValueService, deviceControlInterface, faultDiagnostics, deviceInfoService, deviceConnection, referenceFactory, logger)
		{
			_dataTableService = dataTableService;
			_dataModelService = dataModelService;
            _datalogger = datalogger;
            _fileSystemService = fileSystemService;
        }
		
		/// <summary>
		/// Each override returns the stored instance unchanged, so a null passed to the constructor
		/// comes back as null.
		/// </summary>
		public override IDataloggerServiceFactory Datalogger { get { return _datalogger; } }
		public override ICachedDataTableService DataTables { get { return _dataTableService; } }
		public override IDataModelService DataModel { get { return _dataModelService; } }
        public override IFileSystemService FileSystem { get { return _fileSystemService; } }
    }
}
