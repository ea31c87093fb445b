/*
 * Puts System.Threading.Timer behind ITimer: setting Callback replaces any existing timer with a
 * new one that is not yet running, and Start then arms it. Dispose can be called repeatedly, and
 * after it Start returns false until a callback is set again.
 */
using WLCP.Core.Timers;

namespace WLCP.Android.Timers
{
    public class Timer : ITimer
    {
        private System.Threading.Timer _timer;

        public void Dispose()
        {
            if (_timer == null)
                return;

            _timer.Dispose();
            _timer = null;
        }

        public TimerCallback Callback
        {
            set 
            {
                _timer?.Dispose();
                // This constructor creates the timer stopped, and the lambda passes the state
                // object it receives on to the callback.
                _timer = new System.Threading.Timer(_ =>
                {
                    value(_);
                });
            }
        }

        public bool Start(int period)
        {
            // Returns false while no callback is set; otherwise a due time of 0 fires the callback
            // at once and then every period milliseconds.
            return _timer != null && _timer.Change(0, period);
        }
    }
}
