namespace GARDEZO.Core.Device.Control
{
    /// <summary>
    /// Values indicating fault state.
    /// </summary>
    /// <verification>IEC61800-7: 4.7.10.1.7.1.4</verification>
    public enum FaultState : int
    {
        /// <summary>
        /// FaultState is not available.
        /// </summary>
        NotAvailable = 0,
        /// <summary>
        /// No active fault.
        /// </summary>
        NoFault = 1,
        /// <summary>
        /// Active fault is  present.
        /// </summary>
        Fault = 2
    }
}
