/*
 * Pairs a UDP receiving socket with its network interface; both properties can be set freely.
 */
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Sockets;

namespace GARDEZO.Core.Communication.Discovery
{
    public class UdpClientsWithInterface
    {
        #region Properties

        public IUdpClient UdpSocketReceiver { get; set; }
        public INetworkInterface Interface { get; set; }

        #endregion
    }
}
