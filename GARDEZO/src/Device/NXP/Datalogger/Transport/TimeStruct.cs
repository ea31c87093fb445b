namespace GARDEZO.Device.NXP.Datalogger.Transport
{

    /// <summary>
    /// Utility structure to get explicit parameters of time
    /// </summary>
    public struct TimeStruct
    {
        /// <summary>
        /// Year
        /// </summary>
        public long Year;

        /// <summary>
        /// Month
        /// </summary>
        public long Month;

        /// <summary>
        /// Day
        /// </summary>
        public long Day;

        /// <summary>
        /// Hour
        /// </summary>
        public long Hour;

        /// <summary>
        /// Minute
        /// </summary>
        public long Minute;

        /// <summary>
        /// Second
        /// </summary>
        public long Second;

        /// <summary>
        /// Millisecond
        /// </summary>
        public long MilliSecond;
    }
}
