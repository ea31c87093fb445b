/*
 * Creates an IMonitorBus instance from a supplied logger.
 */
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Communication.MonitorBus.Interfaces
{
  public interface IMonitorBusFactory
  {
    IMonitorBus GetInstance(ILogger logger);
  }
}
