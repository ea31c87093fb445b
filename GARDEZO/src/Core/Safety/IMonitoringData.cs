using GARDEZO.Core.Safety.Monitoring;
namespace GARDEZO.Core.Safety {
    /// <summary>
    /// Runtime snapshot with ten status groups, the same ten that IActivityLogData exposes, plus
    /// speeds and the ProfiSafe state.
    /// </summary>
    public interface IMonitoringData {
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
        /// Request safety encoder speed.
        /// </summary>
        int SfEncoderSpeed { get; }

        /// <summary>
        /// Request safety estimated speed.
        /// </summary>
        int SfEstimatedSpeed { get; }

        /// <summary>
        /// Request ProfiSafe status.
        /// </summary>
        bool ProfiSafeStatusValid { get; }

        /// <summary>
        /// Read ProfiSafeStatusValid first; this value only has meaning when that flag is true.
        /// </summary>
        IProfiSafeStatus ProfiSafeStatus { get; }

    }
}
