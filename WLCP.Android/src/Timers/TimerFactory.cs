/*
 * Serves as the ITimerFactory, returning a new Android Timer on each Create call.
 */
using WLCP.Core.Timers;

namespace WLCP.Android.Timers
{
    // ReSharper disable once IdentifierTypo
    public class TimerFactory : ITimerFactory
    {
        public ITimer Create()
        {
            return new Timer();
        }
    }
}
