using GARDEZO.Core.Safety.Monitoring;

namespace GARDEZO.Core.Safety.ActivityLog {
    /// <summary>
    /// Shared shape of a logged sample and of the log mask. In a mask, each flag selects whether
    /// that item is logged.
    /// </summary>
    public interface IActivityLogData {
        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus1 SfStatus1 { get; }

        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus2 SfStatus2 { get; }

        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus3 SfStatus3 { get; }

        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus4 SfStatus4 { get; }

        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus5 SfStatus5 { get; }

        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus6 SfStatus6 { get; }

        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus7 SfStatus7 { get; }

        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus8 SfStatus8 { get; }

        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus9 SfStatus9 { get; }

        /// <summary>
        /// Request status of safety functions.
        /// </summary>
        ISfStatus10 SfStatus10 { get; }

        /// <summary>
        /// Status of the safety functions being waiting to be triggered by PLC.
        /// </summary>
        IIdleState IdleState { get; }
    }
}
