/*
 * Wraps another timer factory and appends every timer it creates to a list the caller passes in,
 * so the caller can later dispose all timers made through it.
 */
using System.Collections.Generic;
using GARDEZO.Core.Platform.Timers;

namespace GARDEZO.IoC.DeviceConnector
{
    internal class DeviceTimerFactory : ITimerFactory
    {
        private readonly ITimerFactory _timerFactory;
        private readonly IList<System.IDisposable> _timers;

        public DeviceTimerFactory(ITimerFactory timerFactory, ref IList<System.IDisposable> timers)
        {
            _timerFactory = timerFactory;
            _timers = timers;
        }

        public ITimer Create()
        {
            ITimer timer = _timerFactory.Create();
            _timers.Add(timer);
            return timer;
        }
    }
}
