/*
 * Creates DDP discovery instances behind IDiscoveryProtocolFactory. It passes every argument
 * through and leaves the multicast address and port at DDP's defaults. The returned object has
 * already started its listener tasks.
 */
namespace GARDEZO.Communication.DDP
{
    using GARDEZO.Core.Common.Logger;
    using GARDEZO.Core.Communication.Discovery;
    using GARDEZO.Core.Platform.NetworkInformation;
    using GARDEZO.Core.Platform.Sockets;
    using GARDEZO.Core.Platform.Threading.Tasks;
    using System.Collections.Generic;

    public class DDPFactory : IDiscoveryProtocolFactory
    {
        public IDiscoveryProtocol Create(IList<INetworkInterface> networkInterfaces, IUdpClientFactory udpClientFactory,
            ITaskFactory taskFactory, ICurrentTask currentTask, ILogger logger)
        {
            return new DDP(networkInterfaces, udpClientFactory, taskFactory, currentTask, logger);
        }
    }
}
