namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Continues ISfStatus7, and adds SOS and SBC.
    /// </summary>
    public interface ISfStatus8 {
        /// <summary>
        /// 1=SD1+ is reached and still active
        /// </summary>
        bool SdiPlusReached { get; }

        /// <summary>
        /// 1=SD1- is reached and still active
        /// </summary>
        bool SdiMinusReached { get; }

        /// <summary>
        /// 1=SSM is reached and still active
        /// </summary>
        bool SsmReached { get; }

        /// <summary>
        /// 1=SMS is reached and still active
        /// </summary>
        bool SmsReached { get; }

        /// <summary>
        /// 1=SAR is reached and still active
        /// </summary>
        bool SarReached { get; }

        /// <summary>
        /// 1=SOS is reached and still active
        /// </summary>
        bool SosReached { get; }

        /// <summary>
        /// 1=SBC is reached and still active
        /// </summary>
        bool SbcReached { get; }
    }
}
