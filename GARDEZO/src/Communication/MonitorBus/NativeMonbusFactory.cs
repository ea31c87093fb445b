/*
 * Returns a new native MonitorBus, built with the given logger, on every GetInstance call.
 */
using GARDEZO.Communication.MonitorBus.Interfaces;
using GARDEZO.Core.Common.Logger;
// ReSharper disable InconsistentNaming

namespace GARDEZO.Communication.MonitorBus
{
    internal class NativeMonbusFactory : IMonitorBusFactory
    {
        public IMonitorBus GetInstance(ILogger logger)
        {
            return new MonitorBus(logger);
        }
    }
}
