namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values for datalogger types.
    /// </summary>
    public enum DataloggerType : int
    {
        /// <summary>
        /// PrimayDataLogger type of ACx00.
        /// </summary>
        V100Primary = 1,
        /// <summary>
        /// SecondaryDataLogger type of ACx00.
        /// </summary>
        V100Secondary = 2,
        /// <summary>
        /// Datalogger type of ACx30.
        /// </summary>
        NXDefault = 3,
        /// <summary>
        /// Datalogger type of ACx30 with extended log length.
        /// </summary>
        NXLong = 4,
    }
}
