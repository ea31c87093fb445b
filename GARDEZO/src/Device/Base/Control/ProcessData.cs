using GARDEZO.Core.Device.Control;

namespace GARDEZO.Device.Base.Control
{
    /// <summary>
    /// Class representing Process data, eg. status word or speed reference
    /// </summary>
    public class ProcessData : IProcessData
    {
        /// <summary>
        /// Status word
        /// </summary>
        public uint StatusWord { get; set; }

        /// <summary>
        /// Actual motor speed
        /// </summary>
        public double ActualSpeedInReferenceUnits { get; set; }

        /// <summary>
        /// Motor direction
        /// </summary>
        public MotorDirection MotorDirection { get; set; }

        /// <summary>
        /// Drive state
        /// </summary>
        public DeviceState DeviceState { get; set; }

        /// <summary>
        /// Motor state
        /// </summary>
        public MotorState MotorState { get; set; }

        /// <summary>
        /// Fault state
        /// </summary>
        public FaultState FaultState { get; set; }

        /// <summary>
        /// Alarm state
        /// </summary>
        public AlarmState AlarmState { get; set; }

        /// <summary>
        /// Control place
        /// </summary>
        public ControlPlace ControlPlace { get; set; }

        /// <summary>
        /// Control state
        /// </summary>
        public ControlState ControlState { get; set; }
    }
}
