namespace GARDEZO.Core.Safety.ActivityLog {
    /// <summary>
    /// One flag per safety function that is armed and waiting for its trigger. SDI has two flags,
    /// one for each direction.
    /// </summary>
    public interface IIdleState {
        /// <summary>
        /// True if SS1 is idle.
        /// </summary>
        bool Ss1Idle { get; }

        /// <summary>
        /// True if SS2 is idle.
        /// </summary>
        bool Ss2Idle { get; }

        /// <summary>
        /// True if SQS is idle.
        /// </summary>
        bool SqsIdle { get; }

        /// <summary>
        /// True if SOS is idle.
        /// </summary>
        bool SosIdle { get; }

        /// <summary>
        /// True if SSR is idle.
        /// </summary>
        bool SsrIdle { get; }

        /// <summary>
        /// True if SLS is idle.
        /// </summary>
        bool SlsIdle { get; }

        /// <summary>
        /// True if SDI+ is idle.
        /// </summary>
        bool SdiPlusIdle { get; }

        /// <summary>
        /// True if SDI- is idle.
        /// </summary>
        bool SdiMinusIdle { get; }

        /// <summary>
        /// True if SMS is idle.
        /// </summary>
        bool SmsIdle { get; }

        /// <summary>
        /// True if SAR is idle.
        /// </summary>
        bool SarIdle { get; }
    }
}
