namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values which indication the status of a GetSignalValues-Result object.
    /// </summary>
    public enum StatusByte : int
    {
        /// <summary>
        /// Status is OK.
        /// </summary>
        OK = 0,
        /// <summary>
        /// Inavlid handle
        /// </summary>
        InvalidHandle = 2,
        /// <summary>
        /// Invalid control flags
        /// </summary>
        InvalidControl = 3,
        /// <summary>
        /// Too many datalogger in query
        /// </summary>
        TooManyDataLogger = 24,
        /// <summary>
        /// Status is unkown.
        /// </summary>
        Unknown = -1
    }
}
