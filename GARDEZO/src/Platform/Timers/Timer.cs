/*
 * Wraps System.Threading.Timer. Setting Callback replaces any existing timer and fires the
 * callback once immediately; Start then sets the due time and period.
 */
using GARDEZO.Core.Platform.Timers;

namespace GARDEZO.Platform.Timers
{
    public class Timer : ITimer
    {
        private System.Threading.Timer _timer;

        public void Dispose()
        {
            if (_timer == null) return;
            _timer.Dispose();
            _timer = null;
        }

        public TimerCallback Callback
        {
            set
            {
                if (_timer != null) _timer.Dispose();
                // A due time of 0 with an infinite period runs the callback once right away, then
                // waits for Start.
                _timer = new System.Threading.Timer(state => value(state), null, 0, System.Threading.Timeout.Infinite);
            }
        }

        public bool Start(int period, int dueTime = 0)
        {
            // Returns false if no Callback has been set yet.
            return _timer != null && _timer.Change(dueTime, period);
        }
    }
}
