namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values which indication the state of a buffer.
    /// </summary>
    public enum BufferState : int
    {
        /// <summary>
        /// Buffer has the state IDLE.
        /// </summary>
        Idle = 0,
        /// <summary>
        /// Buffer has the state RUNNING.
        /// </summary>
        Running = 1,
        /// <summary>
		/// Buffer has the state FROZEN.
        /// </summary>
        Frozen = 2,
        /// <summary>
        /// Buffer is not available.
        /// </summary>
        NotAvailable = 255
    }
}
