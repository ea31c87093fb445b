namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Continues ISfStatus1 with the other functions requested by digital input.
    /// </summary>
    public interface ISfStatus2 {
        /// <summary>
        /// 1=SDI+ required by digital input
        /// </summary>
        bool SdiPlusRequestedDin { get; }

        /// <summary>
        /// 1=SDI- required by digital input
        /// </summary>
        bool SdiMinusRequestedDin { get; }

        /// <summary>
        /// 1=SSM required by digital input
        /// </summary>
        bool SsmRequestedDin { get; }

        /// <summary>
        /// 1=SMS required by digital input
        /// </summary>
        bool SmsRequestedDin { get; }

        /// <summary>
        /// 1=SAR required by digital input
        /// </summary>
        bool SarRequestedDin { get; }
    }
}
