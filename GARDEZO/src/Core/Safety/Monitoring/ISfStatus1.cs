namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// First status group: functions requested by digital input. It continues in ISfStatus2.
    /// </summary>
    public interface ISfStatus1 {
        /// <summary>
        /// 1=STO required by digital input
        /// </summary>
        bool StoRequestedDin { get; }

        /// <summary>
        /// Each flag is true when a digital input requests that function.
        /// </summary>
        bool Ss1RequestedDin { get; }
        bool Ss2RequestedDin { get; }
        bool SqsRequestedDin { get; }
        bool SsrRequestedDin { get; }
        bool Sls1RequestedDin { get; }
        bool Sls2RequestedDin { get; }

        /// <summary>
        /// 1=SLS3 required by digital input
        /// </summary>
        bool Sls3RequestedDin { get; }
    }
}
