/*
 * Exposes a drive's control interface (motor start and stop, speed reference, fault reset, status
 * and LED blinking) by forwarding each member straight to the wrapped IDeviceControlInterface,
 * keeping no state of its own.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Device.Control;

namespace GARDEZO.API.V0
{
    public class ControlInterface : MappableBase<IDeviceControlInterface>
    {
        public ControlInterface(IDeviceControlInterface original) : base(original)
        {
        }

        /// <summary>
        /// Handlers are added to and removed from the wrapped object's event itself, so that object
        /// raises them directly and removal needs the same delegate instance.
        /// </summary>
        public event DeviceStatusUpdated StatusUpdatedEvent
        {
            add { OriginalObject.StatusUpdatedEvent += value; }
            remove { OriginalObject.StatusUpdatedEvent -= value; }
        }

        public bool KeepAlive
        {
            get { return OriginalObject.KeepAlive; }
            set { OriginalObject.KeepAlive = value; }
        }

        public double SpeedReference
        {
            get { return OriginalObject.SpeedReference; }
            set { OriginalObject.SpeedReference = value; }
        }

        public double SpeedReferenceMin => OriginalObject.SpeedReferenceMin;
        public double SpeedReferenceMax => OriginalObject.SpeedReferenceMax;
        public string SpeedReferenceUnit => OriginalObject.SpeedReferenceUnit;

        /// <summary>
        /// Defaults: StartMotor sends handsOn = true and StopMotor sends coastStop = false unless
        /// the caller passes otherwise.
        /// </summary>
        public void StartMotor(bool handsOn = true) => OriginalObject.StartMotor(handsOn);
        public void StopMotor(bool coastStop = false) => OriginalObject.StopMotor(coastStop);
        public void ResetActiveFaults() => OriginalObject.ResetActiveFaults();
        public IProcessData GetStatus() => OriginalObject.GetStatus();
        public void BlinkLed(int timeMs) => OriginalObject.BlinkLed(timeMs);
        public void SignalAppClosing() => OriginalObject.SignalAppClosing();
    }
}
