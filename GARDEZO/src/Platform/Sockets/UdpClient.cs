/*
 * Sends and receives UDP datagrams. Listen binds to a port on the given interface, or on all
 * addresses when none is passed. It then blocks in a receive loop, passing each datagram and the
 * sender's address text to DataReceived until cancelled. Transmit reuses the listening socket when
 * there is one and otherwise sends through a short-lived socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Platform.Sockets
{
    public class UdpClient : IUdpClient
    {
        private System.Net.Sockets.UdpClient _nativeClient;

        public void Listen(int port, CancellationToken cancellationToken, INetworkInterface interInterface = null)
        {
            // An interface that is down or has no address is rejected before any socket is bound.
            if (interInterface != null && !interInterface.IsUsable)
            {
                throw new System.InvalidOperationException("Cannot listen UDP from unusable network interface.");
            }

            // IpAddress must parse as an IP address, or IPAddress.Parse throws.
            _nativeClient = new System.Net.Sockets.UdpClient(new IPEndPoint(interInterface != null ? IPAddress.Parse(interInterface.IpAddress) : IPAddress.Any, port));

            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    IPEndPoint strickyEndPoint = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data = _nativeClient.Receive(ref strickyEndPoint);

                    if (DataReceived != null)
                    {
                        DataReceived(this, data, strickyEndPoint != null ? strickyEndPoint.Address.ToString() : null);
                    }
                }
                catch
                {
                    // The blocking Receive ends on cancellation only once a datagram arrives or
                    // the socket is closed. Other errors propagate to the caller.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    throw;
                }
            }
        }

        public void Transmit(byte[] data, string address, int port)
        {
            if (_nativeClient == null)
            {
                // With no listening socket, a temporary one is created and disposed after the
                // send. The field is then reset to null so a later Listen or Dispose is
                // unaffected.
                using (_nativeClient = new System.Net.Sockets.UdpClient())
                {
                    _nativeClient.Send(data, data.Length, address, port);
                }
                _nativeClient = null;
            }
            else
            {
                // Sending from the listening socket makes the datagram leave from the bound port.
                _nativeClient.Send(data, data.Length, address, port);
            }
        }

        public UdpDataReceived DataReceived { get; set; }

        public void Dispose()
        {
            if (_nativeClient == null) return;
            _nativeClient.Close();
            _nativeClient = null;
        }
    }
}
