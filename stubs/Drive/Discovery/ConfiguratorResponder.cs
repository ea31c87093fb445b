// Stand-in for the network configurator of an HMI/TCP drive (a device we lack): answers the UDP scan on 65380.
using System.Net;
using System.Net.Sockets;
using GARDEZO.Communication.ConfiguratorClient.Model;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace Drive.Stub.Discovery
{
    /// <summary>
    /// Receives the ConfiguratorClient's broadcast scan request and unicasts a scan response with the
    /// drive's MAC, IP and name, built with the library's own packets. It binds the broadcast address,
    /// because the client holds the port on its interface address. Run it only where a broadcast
    /// cannot leave the machine (a network namespace with loopback only).
    /// </summary>
    public class ConfiguratorResponder : UdpStandInResponder
    {
        public const int Port = 65380;

        private readonly string _driveAddress;
        private readonly byte[] _mac;
        private readonly string _name;

        public ConfiguratorResponder(string driveAddress, byte[] mac, string name, string bindAddress = "255.255.255.255")
            : base(new UdpClient(new IPEndPoint(IPAddress.Parse(bindAddress), Port)))
        {
            _driveAddress = driveAddress;
            _mac = mac;
            _name = name;
        }

        /// <summary>
        /// Scan requests only: acknowledgements and other messages need no answer.
        /// </summary>
        protected override bool IsRequest(byte[] datagram)
        {
            return datagram.Length != 0 && new HeaderPacket(datagram, 0, true).Code == HeaderPacketOpCode.ScanRequestMessage;
        }

        protected override byte[] Response()
        {
            var trailer = new LastTrailerPacket();
            var name = new UserSpecificDataPacket(trailer) { UserSpecificData = _name };
            var network = new NetworkConfigurationPacket(name)
            {
                IpAddress = new IpAddress(_driveAddress),
                SubnetMask = new IpAddress("255.0.0.0"),
                Gateway = new IpAddress("0.0.0.0")
            };
            var physical = new PhysicalAddressPacket(network) { MacAddress = _mac };
            var header = new HeaderPacket(HeaderPacketOpCode.ScanResponseMessage, physical);
            trailer.CalculateLrc(header.AllData);
            return header.AllData;
        }
    }
}
