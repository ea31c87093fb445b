/*
 * Abstract base for a device control interface that leaves every control operation (status, LED,
 * speed reference and limits, fault reset, keep-alive, motor start and stop, status event) to
 * subclasses. Its only shared state is three services handed to the protected constructor and kept
 * in read-only fields for subclass use.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Device;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Variable;

namespace GARDEZO.Device.VLT.Common.Drive.Control
{
    public abstract class VLTDeviceControlInterfaceBase : IDeviceControlInterface
    {
        /// <summary>
        /// Assigned once in the constructor and read-only afterwards, so subclasses work through
        /// the instances passed to the base constructor.
        /// </summary>
        protected readonly IVariableValueService VariableValueService;
        protected readonly IDataModelService DataModelService;
        protected readonly ILogger Logger;

        public abstract IProcessData GetStatus();
        public abstract void BlinkLed(int timeMs);
        public abstract void SignalAppClosing();
        public abstract double SpeedReference { get; set; }
        public abstract double SpeedReferenceMin { get; }
        public abstract double SpeedReferenceMax { get; }
        public abstract string SpeedReferenceUnit { get; }
        public abstract void ResetActiveFaults();
        public abstract bool KeepAlive { get; set; }

        public abstract event DeviceStatusUpdated StatusUpdatedEvent;

        public abstract void StopMotor(bool stop);

        public abstract void StartMotor(bool stop);

        /// <summary>
        /// Protected, so only subclasses can create an instance; the arguments are stored as given,
        /// with no null checks.
        /// </summary>
        protected VLTDeviceControlInterfaceBase(
            IVariableValueService variableValueService,
            IDataModelService dataModelService,
            ILogger logger)
        {
            VariableValueService = variableValueService;
            DataModelService = dataModelService;
            Logger = logger;
        }
    }
}
