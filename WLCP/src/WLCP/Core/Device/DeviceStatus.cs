namespace WLCP.Core.Device
{
    /// <summary>
    /// Connection state of a device.
    /// </summary>
    public enum DeviceStatus
    {
        Disconnected,
        Connected,
        Ready
    }
}
