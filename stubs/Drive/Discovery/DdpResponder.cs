// Stand-in for the DDP discovery agent of an FC/TCP drive (a device we lack): answers the multicast on 224.0.5.128:2362.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Drive.Stub.Discovery
{
    /// <summary>
    /// Joins the DDP group on one interface, takes discovery requests ("DVKT", type 1) and unicasts a
    /// discovery response (type 2) whose fields come in the order DdpDiscoveryResponse reads them:
    /// version, GUID, information, TSC port, NA1, MAC, IP, subnet mask, gateway, device name, DHCP,
    /// DNS. Run it only where multicast cannot leave the machine (a network namespace with loopback only).
    /// </summary>
    public class DdpResponder : UdpStandInResponder
    {
        public const string Group = "224.0.5.128";
        public const int Port = 2362;

        private const ushort DiscoveryRequest = 0x01;
        private const ushort DiscoveryResponse = 0x02;

        private readonly string _driveAddress;
        private readonly byte[] _mac;
        private readonly string _name;

        public DdpResponder(string driveAddress, byte[] mac, string name, string interfaceAddress = "127.0.0.1")
            : base(JoinGroup(interfaceAddress))
        {
            _driveAddress = driveAddress;
            _mac = mac;
            _name = name;
        }

        private static UdpClient JoinGroup(string interfaceAddress)
        {
            var socket = new UdpClient(new IPEndPoint(IPAddress.Parse(Group), Port));
            socket.JoinMulticastGroup(IPAddress.Parse(Group), IPAddress.Parse(interfaceAddress));
            return socket;
        }

        protected override bool IsRequest(byte[] datagram)
        {
            return datagram.Length >= 8 && Encoding.ASCII.GetString(datagram, 0, 4) == "DVKT"
                && (datagram[4] << 8 | datagram[5]) == DiscoveryRequest;
        }

        protected override byte[] Response()
        {
            var ip = IPAddress.Parse(_driveAddress).GetAddressBytes();
            var payload = new List<byte>();
            Field(payload, 0x14, new byte[] { 2, 0 });              // version 2, little-endian
            Field(payload, 0x15, Guid.NewGuid().ToByteArray());
            Field(payload, 0x17, new byte[0]);                      // information
            Field(payload, 0x18, new byte[] { 0x0F, 0xA0 });        // TSC port 4000
            Field(payload, 0x00, new byte[0]);                      // NA1
            Field(payload, 0x01, _mac);
            Field(payload, 0x02, ip);
            Field(payload, 0x03, new byte[] { 255, 0, 0, 0 });
            Field(payload, 0x0B, new byte[] { 0, 0, 0, 0 });
            Field(payload, 0x0D, Encoding.ASCII.GetBytes(_name));
            Field(payload, 0x10, new byte[] { 0 });                 // DHCP off
            Field(payload, 0x0F, new byte[] { 0, 0, 0, 0 });

            var frame = new List<byte>(Encoding.ASCII.GetBytes("DVKT"));
            frame.Add(DiscoveryResponse >> 8);
            frame.Add(DiscoveryResponse & 0xFF);
            frame.Add((byte)(payload.Count >> 8));
            frame.Add((byte)payload.Count);
            frame.AddRange(payload);
            return frame.ToArray();
        }

        private static void Field(List<byte> payload, byte code, byte[] value)
        {
            payload.Add(code);
            payload.Add((byte)value.Length);
            payload.AddRange(value);
        }
    }
}
