/*
 * The Callback can be set but not read back; Start takes a period and reports success as a bool.
 */
using System;

namespace WLCP.Core.Timers
{
    /// <summary>
    /// Periodic timer.
    /// </summary>
    public interface ITimer : IDisposable
    {
        TimerCallback Callback { set; }

        bool Start(int period);
    }
}
