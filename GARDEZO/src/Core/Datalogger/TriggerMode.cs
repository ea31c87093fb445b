namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values which are supported as datalogger trigger mode.
    /// </summary>
    public enum TriggerMode : int
    {
        /// <summary>
        /// Trigger mode SINGLE is set.
        /// </summary>
        Single = 0,
        /// <summary>
        /// Trigger mode AUTO is set.
        /// </summary>
        Auto = 1,
        /// <summary>
        /// Current datalogger trigger mode is unkown.
        /// </summary>
        Unknown = 2
    }
}
