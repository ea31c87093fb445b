namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values indicating the triggging condition of datalogger.
    /// </summary>
    public enum TriggingCondition : int
    {
        /// <summary>
        /// Triggging condition is only trigging.
        /// </summary>
        TriggingOnly = 0,
        /// <summary>
        /// Triggging condition is trigging or fault.
        /// </summary>
        TriggingOrFault = 1,
        /// <summary>
        /// Triggging condition is unkown.
        /// </summary>
        Unknown = 2
    }
}
