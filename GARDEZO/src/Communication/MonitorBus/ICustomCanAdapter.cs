/*
 * CAN adapter whose DriverId, Handle, BoardType and Name hide the read-only ICanAdapter members
 * with settable ones, and which returns a provider handle.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.Communication.MonitorBus
{
  public interface ICustomCanAdapter : ICanAdapter
  {
    new int DriverId { get; set; }

    new int Handle { get; set; }

    new int BoardType { get; set; }

    new string Name { get; set; }
    
    ICanAdapterProviderHandle GetAdapterInterface(ILogger logger);
  }
}
