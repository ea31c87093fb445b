namespace WLCP.Core.Device
{
    /// <summary>
    /// Handler of a device state change.
    /// </summary>
    public delegate void DeviceStateEventHandler(object sender, DeviceStateEventArgs e);
}
