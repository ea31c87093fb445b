namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Same layout as ISfStatus2, but the source is PROFIsafe.
    /// </summary>
    public interface ISfStatus4 {
        /// <summary>
        /// 1=SDI+ required by PROFIsafe
        /// </summary>
        bool SdiPlusRequestedPlc { get; }

        /// <summary>
        /// 1=SDI- required by PROFIsafe
        /// </summary>
        bool SdiMinusRequestedPlc { get; }

        /// <summary>
        /// 1=SSM required by PROFIsafe
        /// </summary>
        bool SsmRequestedPlc { get; }

        /// <summary>
        /// 1=SMS required by PROFIsafe
        /// </summary>
        bool SmsRequestedPlc { get; }

        /// <summary>
        /// 1=SAR required by PROFIsafe
        /// </summary>
        bool SarRequestedPlc { get; }
    }
}
