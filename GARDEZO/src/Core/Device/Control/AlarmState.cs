namespace GARDEZO.Core.Device.Control
{
    /// <summary>
    /// Values indicating alarm state.
    /// </summary>
    /// <verification>IEC61800-7: 4.7.10.1.7.1</verification>
    public enum AlarmState : int
    {
        /// <summary>
        /// AlarmState is not available.
        /// </summary>
        NotAvailable = 0,
        /// <summary>
        /// No active alarm.
        /// </summary>
        NoAlarm = 1,
        /// <summary>
        /// Active alarm is present.
        /// </summary>
        Alarm = 2
    }
}
