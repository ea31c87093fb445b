namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Continues ISfStatus5 with the other running functions.
    /// </summary>
    public interface ISfStatus6 {
        /// <summary>
        /// 1=SD1+ is running
        /// </summary>
        bool SdiPlusActivity { get; }

        /// <summary>
        /// 1=SD1- is running
        /// </summary>
        bool SdiMinusActivity { get; }

        /// <summary>
        /// 1=SSM is running
        /// </summary>
        bool SsmActivity { get; }

        /// <summary>
        /// 1=SMS is running
        /// </summary>
        bool SmsActivity { get; }

        /// <summary>
        /// 1=SAR is running
        /// </summary>
        bool SarActivity { get; }
    }
}
