using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Drive;

namespace GARDEZO.Device.V20.Drive
{
	/// <summary>
	/// A V20 drive: the common drive services of DriveBase, plus data tables and data model when
	/// given. It has no device info service. The parameters keep the order of V100Drive.
	/// </summary>
	public class V20Drive : DriveBase
	{
		private readonly ICachedDataTableService _dataTableService;
		private readonly IDataModelService _dataModelService;

		public V20Drive(ICachedVariableValueService cachedVariableValueService, ICachedDataTableService dataTableService,
				IDeviceControlInterface deviceControlInterface, IFaultDiagnostics faultDiagnostics, IDataModelService dataModelService,
				IDeviceConnection deviceConnection, IReferenceFactory referenceFactory, ILogger logger)
			: base(cachedVariableValueService, deviceControlInterface, faultDiagnostics, null, deviceConnection, referenceFactory, logger)
		{
			_dataTableService = dataTableService;
			_dataModelService = dataModelService;
		}

		/// <summary>
		/// The services given to the constructor, unchanged (null when none was given).
		/// </summary>
		public override ICachedDataTableService DataTables { get { return _dataTableService; } }
		public override IDataModelService DataModel { get { return _dataModelService; } }
	}
}
