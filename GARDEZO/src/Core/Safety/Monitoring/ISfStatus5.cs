namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Functions that are running now, which is before they are reached (see ISfStatus7).
    /// </summary>
    public interface ISfStatus5 {
        /// <summary>
        /// 1=STO is running
        /// </summary>
        bool StoActivity { get; }

        /// <summary>
        /// 1=SS1 is running
        /// </summary>
        bool Ss1Activity { get; }

        /// <summary>
        /// 1=SS2 is running
        /// </summary>
        bool Ss2Activity { get; }

        /// <summary>
        /// 1=SQS is running
        /// </summary>
        bool SqsActivity { get; }

        /// <summary>
        /// 1=SSR is running
        /// </summary>
        bool SsrActivity { get; }

        /// <summary>
        /// 1=SLS1 is running
        /// </summary>
        bool Sls1Activity { get; }

        /// <summary>
        /// 1=SLS2 is running
        /// </summary>
        bool Sls2Activity { get; }

        /// <summary>
        /// 1=SLS3 is running
        /// </summary>
        bool Sls3Activity { get; }
    }
}
