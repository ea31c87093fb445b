/*
 * Presents a connected drive through the V0 API by wrapping each service of the core IDrive in a
 * V0 wrapper class. Each property builds its wrapper on first read and returns that same instance
 * afterwards, so a caller sees one wrapper per service for the life of the Device.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Drive;
using GARDEZO.API.Common;
using ComponentIoCDrive = GARDEZO.Core.Drive.IDrive;

namespace GARDEZO.API.V0
{
    /// <summary>
    ///     Must contain some drive agnostic API. Drive specific functionality must be located in separate class.
    /// </summary>
    public class Device : MappableBase<ComponentIoCDrive>, IApiDevice
    {
        /// <summary>
        /// The IDrive is kept by the base class as OriginalObject; API0DeviceConnector builds one
        /// Device per connected drive and hands this object back to the factory on dispose.
        /// </summary>
        public Device(ComponentIoCDrive original) : base(original)
        { }

        /// <summary>
        /// Backing fields for the lazy properties below; each stays null until its property is
        /// first read.
        /// </summary>
        private VariableService _variableService;
        private ControlInterface _controlInterface;
        private FaultService _faultService;
        private DeviceInfoService _deviceInformation;
        private DataModel _dataModel;
        private DataloggerServiceFactory _dataloggerServiceFactory;
        private SafetyService _safetyService;
        private DeviceConnection _deviceConnection;
        private ApplicationUpdateService _applicationUpdate;
        private DataTables _dataTables;
        private MonitoringService _monitoringService;
        private FileSystemService _fileSystemSystemService;
        private WizardService _wizardService;

        /// <summary>
        /// The ?? assignment reads the IDrive's service only on first access, so a different
        /// service object it returns later is not picked up. Reusing the wrapper also matters for
        /// Monitoring, whose constructor subscribes to the core event: building a new wrapper per
        /// read would add a new subscription each time.
        /// </summary>
        public VariableService VariableService => _variableService ?? (_variableService = new VariableService(OriginalObject.VariableService));
        public ControlInterface DeviceControl => _controlInterface ?? (_controlInterface = new ControlInterface(OriginalObject.DeviceControl));
        public FaultService FaultDiagnostics => _faultService ?? (_faultService = new FaultService(OriginalObject.FaultDiagnostics));
        public DeviceInfoService DeviceInfo => _deviceInformation ?? (_deviceInformation = new DeviceInfoService(OriginalObject.DeviceInfo));
        public DataModel DataModel => _dataModel ?? (_dataModel = new DataModel(OriginalObject.DataModel));
        public DataloggerServiceFactory Datalogger => _dataloggerServiceFactory ?? (_dataloggerServiceFactory = new DataloggerServiceFactory(OriginalObject.Datalogger));
        public SafetyService Safety => _safetyService ?? (_safetyService = new SafetyService(OriginalObject.Safety));
        public ApplicationUpdateService ApplicationUpdate => _applicationUpdate ?? (_applicationUpdate = new ApplicationUpdateService(OriginalObject.ApplicationUpdate));
        public DeviceConnection Connection => _deviceConnection ?? (_deviceConnection = new DeviceConnection(OriginalObject.Connection));
        public MonitoringService Monitoring => _monitoringService ?? (_monitoringService = new MonitoringService(OriginalObject.Monitoring));
        public DataTables DataTables => _dataTables ?? (_dataTables = new DataTables(OriginalObject.DataTables));
        public FileSystemService FileSystem => _fileSystemSystemService ?? (_fileSystemSystemService = new FileSystemService(OriginalObject.FileSystem));
        public WizardService WizardService => _wizardService ?? (_wizardService = new WizardService(OriginalObject.WizardService));
    }
}
