namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values which indication the main state of the datalogger.
    /// </summary>
    public enum MainState : int
    {
        /// <summary>
        /// Datalogger has state IDLE.
        /// </summary>
        Idle = 0,
        /// <summary>
        /// Datalogger has state RUNNING.
        /// </summary>
        Running = 1,
    }
}
