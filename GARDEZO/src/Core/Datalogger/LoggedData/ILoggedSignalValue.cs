namespace GARDEZO.Core.Datalogger.LoggedData
{
    /// <summary>
    /// Value for a configured signal for one cycle of logging.
    /// <remarks>Consider that specified datalogger signal may return a NAN-Value.</remarks>
    /// </summary>
    public interface ILoggedSignalValue
    {
        /// <summary>
        /// Datalogger signal.
        /// </summary>
        IDataloggerSignal Signal { get; }

        /// <summary>
        /// Logging value for one cycle.
        /// </summary>
        double Value { get; }
    }
}
