/*
 * Callback that receives a DiscoveredDevice; IDiscoveryProtocol.Scan takes one.
 */
namespace GARDEZO.Core.Communication.Discovery
{
  public delegate void DeviceFound(DiscoveredDevice device);
}
