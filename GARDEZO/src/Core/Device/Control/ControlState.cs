namespace GARDEZO.Core.Device.Control
{
    /// <summary>
    /// Values indicating Control State.
    /// </summary>
    public enum ControlState : int
    {
        /// <summary>
        /// Device state is not available.
        /// </summary>
        NotAvailable = 0,
        /// <summary>
        /// The device is Hand state.
        /// </summary>
        HandOn = 1,
        /// <summary>
        /// The device is Auto state.
        /// </summary>
        AutoOn = 2,
        /// <summary>
        /// The device is Off state.
        /// </summary>
        Off = 3,
    }
}
