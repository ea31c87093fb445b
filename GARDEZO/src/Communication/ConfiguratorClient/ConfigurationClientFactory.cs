/*
 * Supplies the discovery layer with ConfiguratorClient instances, passing the interfaces, socket
 * and task factories, current task and logger straight through.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Discovery;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Communication.ConfiguratorClient
{
    public class ConfigurationClientFactory : IDiscoveryProtocolFactory
    {
        public IDiscoveryProtocol Create(IList<INetworkInterface> networkInterfaces,
            IUdpClientFactory udpClientFactory,
            ITaskFactory taskFactory,
            ICurrentTask currentTask,
            ILogger logger)
        {
            // The three literals equal ConfiguratorClient's default multicast group, broadcast
            // address and port. Each call builds a new client, and that client starts its own
            // tasks before returning.
            return new ConfiguratorClient(networkInterfaces, udpClientFactory, taskFactory, currentTask, logger, "239.6.53.80", "255.255.255.255", 65380);
        }
    }
}
