/*
 * Creates a new timer with no callback for each call.
 */
using GARDEZO.Core.Platform.Timers;

namespace GARDEZO.Platform.Timers
{
    public class TimerFactory : ITimerFactory
    {
        public ITimer Create()
        {
            return new Timer();
        }
    }
}
