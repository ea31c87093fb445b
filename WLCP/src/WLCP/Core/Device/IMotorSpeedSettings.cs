namespace WLCP.Core.Device
{
    /// <summary>
    /// Speed reference range, reference and actual speed of the motor.
    /// </summary>
    public interface IMotorSpeedSettings
    {
        double MinSpeedReference { get; }

        double MaxSpeedReference { get; }

        double SpeedReference { get; }

        double ActualSpeed { get; }

        string Unit { get; }

        ControlState ControlState { get; }

        MotorDirection MotorDirection { get; }
    }
}
