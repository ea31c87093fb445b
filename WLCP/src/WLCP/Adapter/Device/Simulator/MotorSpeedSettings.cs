/*
 * Plain holder of motor speed data: reference range, current reference and actual speed, unit,
 * control state and direction. All are set only within this assembly.
 */
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.Simulator
{
    public class MotorSpeedSettings : IMotorSpeedSettings
    {
        public double MinSpeedReference { get; internal set; }

        public double MaxSpeedReference { get; internal set; }

        public double SpeedReference { get; internal set; }

        public double ActualSpeed { get; internal set; }

        public string Unit { get; internal set; }

        public ControlState ControlState { get; internal set; }

        public MotorDirection MotorDirection { get; internal set;}
    }
}
