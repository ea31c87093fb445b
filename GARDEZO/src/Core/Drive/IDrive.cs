/*
 * Declares a drive as a device that exposes one service object for each concern: data model,
 * cached data tables and variable values, references, fault diagnostics, datalogging, device
 * control, safety, file system, application and firmware update, monitoring and wizard, plus its
 * connection.
 */
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Device;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive.Application;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Drive.Firmware;
using GARDEZO.Core.Drive.MonitoringService;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Datalogger;

namespace GARDEZO.Core.Drive
{
  public interface IDrive : IDevice
  {
    Data.IDataModelService DataModel { get; }

    DataTable.ICachedDataTableService DataTables { get; }

    Variable.ICachedVariableValueService VariableService { get; }

    Common.Reference.IReferenceFactory ReferenceFactory { get; }

    Fault.IFaultDiagnostics FaultDiagnostics { get; }

    Datalogger.IDataloggerServiceFactory Datalogger { get; }

    /// <summary>
    /// DeviceControl is the IDeviceControlInterface that starts and stops the motor, sets the speed
    /// reference and reports status.
    /// </summary>
    Device.Control.IDeviceControlInterface DeviceControl { get; }

    Safety.ISafetyService Safety { get; }

    Common.FileSystem.IFileSystemService FileSystem { get; }

    Application.IApplicationUpdateService ApplicationUpdate { get; }

    Firmware.IFirmwareUpdateService FirmwareUpdate { get; }

    MonitoringService.IMonitoringService Monitoring { get; }

    Wizard.IWizardService WizardService { get; }

    IDeviceConnection Connection { get; }
  }
}
