namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values which indication the status of the datalogger.
    /// </summary>
    public enum DataloggerStatus : int
    {
        /// <summary>
        /// Logger has status IDLE.
        /// </summary>
        Idle = 0,
        /// <summary>
        /// Logger has status WAITING_TRIG.
        /// </summary>
        WaitingTrig = 1,
        /// <summary>
        /// Logger has status POST_TRIG.
        /// </summary>
        PostTrig = 2,
        /// <summary>
        /// Logger has status ERASING.
        /// </summary>
        Erasing = 3,
        /// <summary>
        /// Logger has status TRIGGED.
        /// </summary>
        Trigged = 4,
        /// <summary>
        /// Logger has status TRIGGED.
        /// </summary>
        TriggedIncomplete = 5,
        /// <summary>
        /// Logger has status ERROR.
        /// </summary>
        MemoryError = 8,
        /// <summary>
        /// Logger has status WRITING ERROR.
        /// </summary>
        FlashError = 9,
        /// <summary>
        /// Datalogger has status SIGNAL ERROR.
        /// </summary>
        SignalError = 16,
        /// <summary>
        /// Datalogger has status SETTINGS ERROR.
        /// </summary>
        SettingError = 17,
        /// <summary>
        /// Status is not available.
        /// </summary>
        NotAvailable = 255
    }
}
