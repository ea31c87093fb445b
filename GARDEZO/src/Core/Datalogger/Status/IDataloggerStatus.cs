namespace GARDEZO.Core.Datalogger.Status
{
    /// <summary>
    /// Holds status of the datalogging device.
    /// </summary>
    public interface IDataloggerStatus
    {
        /// <summary>
        /// Gets main state of datalogger.
        /// </summary>
        MainState MainDataLoggerState { get; }

        /// <summary>
        /// Gets state of Datalogger Buffer1.
        /// </summary>
        TriggerState Buffer1TriggerState { get; }

        /// <summary>
        /// Gets state of Datalogger Buffer2.
        /// </summary>
        TriggerState Buffer2TriggerState { get; }

        /// <summary>
        /// Gets state of Datalogger Buffer1.
        /// </summary>
        BufferState Buffer1State { get; }

        /// <summary>
        /// Gets state of Datalogger Buffer2.
        /// </summary>
        BufferState Buffer2State { get; }

        /// <summary>
        /// Gets a value indicating whether Datalogger has status error.
        /// </summary>
        bool Error { get; }
    }
}
