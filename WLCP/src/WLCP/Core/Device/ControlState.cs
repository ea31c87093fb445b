namespace WLCP.Core.Device
{
    /// <summary>
    /// Run state of the motor.
    /// </summary>
    public enum ControlState
    {
        Stopped,
        Starting,
        Running,
        Stopping
    }
}
