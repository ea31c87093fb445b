namespace GARDEZO.Core.Device.Control
{
    /// <summary>
    /// Values indicating the device operating state.
    /// </summary>
    /// <verification>IEC61800-7: 4.7.10.1.7.1.2</verification>
    public enum DeviceState : int
    {
        /// <summary>
        /// Device state is not available.
        /// </summary>
        NotAvailable = 0,
        /// <summary>
        /// Device is not ready for use.
        /// </summary>
        NotReady = 1,
        /// <summary>
        /// Device is ready for use.
        /// </summary>
        Ready = 2
    }
}
