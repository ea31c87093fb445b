namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Functions that have reached their safe state and are still holding it.
    /// </summary>
    public interface ISfStatus7 {
        /// <summary>
        /// 1=STO is reached and still active
        /// </summary>
        bool StoReached { get; }

        /// <summary>
        /// 1=SS1 is reached and still active
        /// </summary>
        bool Ss1Reached { get; }

        /// <summary>
        /// 1=SS2 is reached and still active
        /// </summary>
        bool Ss2Reached { get; }

        /// <summary>
        /// 1=SQS is reached and still active
        /// </summary>
        bool SqsReached { get; }

        /// <summary>
        /// 1=SSR is reached and still active
        /// </summary>
        bool SsrReached { get; }

        /// <summary>
        /// 1=SLS1 is reached and still active
        /// </summary>
        bool Sls1Reached { get; }

        /// <summary>
        /// 1=SLS2 is reached and still active
        /// </summary>
        bool Sls2Reached { get; }

        /// <summary>
        /// 1=SLS3 is reached and still active
        /// </summary>
        bool Sls3Reached { get; }
    }
}
