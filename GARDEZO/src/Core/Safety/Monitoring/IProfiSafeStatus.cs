namespace GARDEZO.Core.Safety.Monitoring {
    /// <summary>
    /// Used to diagnose a running safety system. It can help to resolve problems. ProfiSafe status is always valid.
    /// </summary>
    public interface IProfiSafeStatus {
        /// <summary>
        /// Flag bits from the ProfiSafe status.
        /// </summary>
        bool IParOk { get; }
        bool VseInFault { get; }
        bool CommunicationCrcFault { get; }
        bool CommunicationWatchDogFault { get; }
        bool VseInFailState { get; }
        bool ToggleBit { get; }
        bool ConsecutiveNumberReset { get; }
    }
}
