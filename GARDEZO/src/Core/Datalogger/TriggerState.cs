namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values which indication the state of a trigger.
    /// </summary>
    public enum TriggerState : int
    {
        /// <summary>
        /// Trigger has state IDLE.
        /// </summary>
        Idle = 0,
        /// <summary>
        /// Trigger has state RUNNING.
        /// </summary>
        Running = 1,
        /// <summary>
        /// Trigger has state POST_TRIG.
        /// </summary>
        PostTrigging = 2,
        /// <summary>
        /// Trigger has state TRIGGED.
        /// </summary>
        Trigged = 3,
        /// <summary>
        /// Trigger has state ERASING.
        /// </summary>
        Erasing = 5,
        /// <summary>
        /// Trigger is not available.
        /// </summary>
        NotAvailable = 254,
        /// <summary>
        /// Trigger has state ERROR.
        /// </summary>
        Error = 255,
    }
}
