namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Acknowledge and reset requests by source, and which ramps are selected.
    /// </summary>
    public interface ISfStatus10 {
        /// <summary>
        /// Is Acknow1 required by digital input
        /// </summary>
        bool AcknowledgeRequestedDin { get; }

        /// <summary>
        /// 1=Acknow1 required by PROFIsafe
        /// </summary>
        bool AcknowledgeRequestedPlc { get; }

        /// <summary>
        /// 1=Acknow1 required by safety drive
        /// </summary>
        bool AcknowledgeRequestedDrive { get; }

        /// <summary>
        /// 1=with SS1 ramp
        /// </summary>
        bool Ss1RampSelected { get; }

        /// <summary>
        /// 1=with SS2 ramp
        /// </summary>
        bool Ss2RampSelected { get; }

        /// <summary>
        /// Reset requested by digital input or by PROFIsafe.
        /// </summary>
        bool ResetRequestedDin { get; }
        bool ResetRequestedPlc { get; }

        /// <summary>
        /// 1=reset required by safety drive
        /// </summary>
        bool ResetRequestedDrive { get; }
    }
}
