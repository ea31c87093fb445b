/*
 * Disposable discovery protocol; Scan reports found devices through the DeviceFound callback.
 */
using System;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Core.Communication.Discovery
{
  public interface IDiscoveryProtocol : IDisposable
  {
    void Scan(DeviceFound deviceFoundCallback);
  }
}
