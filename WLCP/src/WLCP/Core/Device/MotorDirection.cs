namespace WLCP.Core.Device
{
    /// <summary>
    /// Rotation direction of the motor.
    /// </summary>
    public enum MotorDirection
    {
        None,
        Forward,
        Reverse
    }
}
