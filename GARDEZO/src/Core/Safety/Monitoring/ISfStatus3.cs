namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Same layout as ISfStatus1, but the source is PROFIsafe.
    /// </summary>
    public interface ISfStatus3 {
        /// <summary>
        /// 1=STO required by PROFIsafe
        /// </summary>
        bool StoRequestedPlc { get; }

        /// <summary>
        /// Each flag is true when PROFIsafe requests that function.
        /// </summary>
        bool Ss1RequestedPlc { get; }
        bool Ss2RequestedPlc { get; }
        bool SqsRequestedPlc { get; }
        bool SsrRequestedPlc { get; }
        bool Sls1RequestedPlc { get; }
        bool Sls2RequestedPlc { get; }

        /// <summary>
        /// 1=SLS3 required by PROFIsafe
        /// </summary>
        bool Sls3RequestedPlc { get; }
    }
}
