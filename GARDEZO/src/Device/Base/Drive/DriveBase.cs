/*
 * Abstract drive that extends DeviceBase with four injected services: cached variable values,
 * device control, fault diagnostics and a reference factory, each exposed through a read-only
 * property. The other service properties, from data model through wizard, are virtual and throw
 * NotImplementedException here, so a concrete drive supplies each service it offers by overriding
 * the matching property. Info service, connection and logger travel up to DeviceBase, which owns
 * them.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Drive;
using GARDEZO.Core.Drive.Application;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Firmware;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Drive.MonitoringService;
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Core.Variable;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Safety;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Device.Base.Device;

namespace GARDEZO.Device.Base.Drive
{
	public abstract class DriveBase : DeviceBase, IDrive
	{
		private readonly ICachedVariableValueService _cachedVariableValueService;
		private readonly IDeviceControlInterface _deviceControlInterface;
		private readonly IFaultDiagnostics _faultDiagnostics;
		private readonly IReferenceFactory _referenceFactory;

		/// <summary>
		/// The four drive-specific services go into readonly fields, so they cannot be swapped
		/// after construction; the remaining three arguments are forwarded unchanged to DeviceBase.
		/// </summary>
		protected DriveBase(ICachedVariableValueService cachedVariableValueService,
										 IDeviceControlInterface deviceControlInterface,
										 IFaultDiagnostics faultDiagnostics,
										 IDeviceInfoService deviceInfoService,
										 IDeviceConnection deviceConnection,
										 IReferenceFactory referenceFactory,
										 ILogger logger)
			: base(deviceInfoService, deviceConnection, logger)
		{
			_cachedVariableValueService = cachedVariableValueService;
			_deviceControlInterface = deviceControlInterface;
			_faultDiagnostics = faultDiagnostics;
			_referenceFactory = referenceFactory;
		}

		/// <summary>
		/// Returns the injected instance as is; ReferenceFactory, FaultDiagnostics and
		/// DeviceControl below follow the same pattern.
		/// </summary>
		public ICachedVariableValueService VariableService
		{
			get { return _cachedVariableValueService; }
		}

		public IReferenceFactory ReferenceFactory
		{
			get { return _referenceFactory; }
		}

		public IFaultDiagnostics FaultDiagnostics
		{
			get { return _faultDiagnostics; }
		}

		public IDeviceControlInterface DeviceControl
		{
			get { return _deviceControlInterface; }
		}

		/// <summary>
		/// Reading this or any following property on a subclass that does not override it raises
		/// NotImplementedException, so callers must know which services a given drive provides.
		/// </summary>
		public virtual IDataModelService DataModel
		{
			get { throw new System.NotImplementedException(); }
		}

		public virtual ICachedDataTableService DataTables
		{
			get { throw new System.NotImplementedException(); }
		}

		public virtual IDataloggerServiceFactory Datalogger
		{
			get { throw new System.NotImplementedException(); }
		}

		public virtual ISafetyService Safety
		{
			get { throw new System.NotImplementedException(); }
		}

		public virtual IFileSystemService FileSystem
		{
			get { throw new System.NotImplementedException(); }
		}

		public virtual IApplicationUpdateService ApplicationUpdate
		{
			get { throw new System.NotImplementedException(); }
		}

		public virtual IFirmwareUpdateService FirmwareUpdate
		{
			get { throw new System.NotImplementedException(); }
		}

		public virtual IMonitoringService Monitoring
		{
			get { throw new System.NotImplementedException(); }
		}

		public virtual IWizardService WizardService
		{
			get { throw new System.NotImplementedException(); }
		}
	}
}
