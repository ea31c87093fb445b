namespace GARDEZO.Core.Device.Control
{
    /// <summary>
    /// Delegate for device status update event.
    /// </summary>
    /// <param name="status">Recieved process data.</param>
    public delegate void DeviceStatusUpdated(IProcessData status);
}
