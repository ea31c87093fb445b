// Shared part of the stand-in drive's discovery responders (each stands in for a discovery agent of a drive we lack).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Drive.Stub.Discovery
{
    /// <summary>
    /// Receives datagrams on one socket and unicasts the drive's response to each discovery request,
    /// until disposed.
    /// </summary>
    public abstract class UdpStandInResponder : IDisposable
    {
        private readonly UdpClient _socket;

        protected UdpStandInResponder(UdpClient socket)
        {
            _socket = socket;
        }

        public void Start()
        {
            Task.Run(ReceiveLoop);
        }

        public void Dispose()
        {
            _socket.Dispose();
        }

        /// <summary>
        /// Whether the datagram asks for the drive's response; other messages need no answer.
        /// </summary>
        protected abstract bool IsRequest(byte[] datagram);

        protected abstract byte[] Response();

        private void ReceiveLoop()
        {
            while (true)
            {
                byte[] datagram;
                var from = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    datagram = _socket.Receive(ref from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    return;
                }
                if (!IsRequest(datagram))
                {
                    continue;
                }
                var response = Response();
                _socket.Send(response, response.Length, from);
            }
        }
    }
}
