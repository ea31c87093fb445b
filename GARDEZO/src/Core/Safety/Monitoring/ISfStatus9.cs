namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Used to diagnose a running safety system.
    /// </summary>
    public interface ISfStatus9 {
        /// <summary>
        /// true is High, False is Low
        /// </summary>
        bool Din1State { get; }

        /// <summary>
        /// true is High, False is Low
        /// </summary>
        bool Din2State { get; }

        /// <summary>
        /// true is High, False is Low
        /// </summary>
        bool Din3State { get; }

        /// <summary>
        /// true is High, False is Low
        /// </summary>
        bool Din4State { get; }

        /// <summary>
        /// Level of output 1, true when high.
        /// </summary>
        bool Dout1State { get; }

        /// <summary>
        /// Level of output 2, true when high.
        /// </summary>
        bool Dout2State { get; }

        /// <summary>
        /// 1=SSM is above max_limit
        /// </summary>
        bool SsmAboveMaxLimit { get; }

        /// <summary>
        /// 1=SSM is below min_limit
        /// </summary>
        bool SsmBelowMinLimit { get; }
    }
}
