namespace GARDEZO.Core.Datalogger.Status
{
    /// <summary>
    /// Holds Datalogger signal values with status for realtime datalogging.
    /// </summary>
    public interface IDataloggerSignalValues
    {
        /// <summary>
        /// Datalogger status.
        /// </summary>
        IDataloggerStatus Status { get; }
    }
}
