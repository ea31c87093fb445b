/*
 * Creates a discovery protocol over the given network interfaces, using the supplied UDP client
 * and task factories, current task and logger.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Core.Communication.Discovery
{
  public interface IDiscoveryProtocolFactory
  {
    IDiscoveryProtocol Create(IList<INetworkInterface> networkInterfaces, IUdpClientFactory udpClientFactory,
      ITaskFactory taskFactory, ICurrentTask currentTask, ILogger logger);
  }
}
