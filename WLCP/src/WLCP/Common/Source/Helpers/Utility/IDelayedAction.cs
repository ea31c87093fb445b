using System;

namespace WLCP.Common.Source.Helpers.Utility
{
    /// <summary>
    /// Runs an action once after a quiet time; starting again before it ran replaces the pending
    /// action (e.g. a slider that writes to the drive only once it stops moving).
    /// </summary>
    public interface IDelayedAction
    {
        void Start(Action action, int delayMilliseconds);

        /// <summary>
        /// Drops the pending action, if any.
        /// </summary>
        void Cancel();
    }
}
