namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines values indication if log data can be overwritten by new logging.
    /// </summary>
    public enum OverWriteType : int
    {
        /// <summary>
        /// Log data can be overwritten.
        /// </summary>
        Yes = 0,
        /// <summary>
        /// Log data cant be overwritten.
        /// </summary>
        No = 1,
        /// <summary>
        /// Value, if overwriting is enabled or disabled, is unkown.
        /// </summary>
        Unkown = 2
    }
}
