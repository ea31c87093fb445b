using System.Collections.Generic;
using System.Linq;
using WLCP.Core.Timers;

namespace WLCP.Tests.Common.Fakes
{
    /// <summary>
    /// Stands in for the Android TimerFactory: timers tick only when the test calls Tick.
    /// </summary>
    public class FakeTimerFactory : ITimerFactory
    {
        public List<FakeTimer> Timers { get; } = new List<FakeTimer>();

        public ITimer Create()
        {
            var timer = new FakeTimer();
            Timers.Add(timer);
            return timer;
        }

        /// <summary>
        /// Fires every started, undisposed timer once.
        /// </summary>
        public void Tick()
        {
            foreach (var timer in Timers.Where(t => t.IsRunning).ToList())
            {
                timer.Fire();
            }
        }

        public class FakeTimer : ITimer
        {
            private TimerCallback _callback;

            public bool IsRunning { get; private set; }

            public TimerCallback Callback
            {
                set
                {
                    _callback = value;
                    IsRunning = false;
                }
            }

            public bool Start(int period)
            {
                IsRunning = _callback != null;
                return IsRunning;
            }

            public void Fire() => _callback?.Invoke(null);

            public void Dispose() => IsRunning = false;
        }
    }
}
