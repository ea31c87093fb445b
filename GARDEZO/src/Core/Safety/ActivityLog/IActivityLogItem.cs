using GARDEZO.Core.Safety.Error;
using System;

namespace GARDEZO.Core.Safety.ActivityLog {
    /// <summary>
    /// Contains the activity log items from safety component(s).
    /// </summary>
    public interface IActivityLogItem : IActivityLogData {
        /// <summary>
        /// Counter of number of stored samples.
        /// </summary>
        uint RecordNumber { get; }

        /// <summary>
        /// Current timestamp of activity log entries.
        /// [ms]
        /// </summary>
        TimeSpan TimeStamp { get; }

        /// <summary>
        /// State of all drive objects.
        /// </summary>
        byte DomState { get; }

        /// <summary>
        /// Power cycle change.
        /// </summary>
        bool PowerCycle { get; }

        /// <summary>
        /// Error triggered the write in the activity log.
        /// </summary>
        IError ErrorCode { get; }
    }
}
