/*
 * Lets several clients share one UDP port, each talking to a different remote endpoint. Listen
 * registers the instance in a static table keyed by the remote endpoint's text, binds a socket
 * with address reuse, and then blocks while receiving. Each datagram goes to the registered client
 * whose key matches the sender, and datagrams from unregistered senders are dropped. Transmit
 * sends only to this instance's endpoint. Dispose removes the registration and closes the socket.
 */
using System.Net;
using System.Net.Sockets;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Platform.Sockets
{
    class SharedUdpClient : ISharedUdpClient
    {
        private System.Net.Sockets.UdpClient _nativeClient;
        private static readonly object ListenerLock = new object();
        /// <summary>
        /// Shared by all instances in the process and guarded by ListenerLock. Keys are
        /// IPEndPoint.ToString() text, so each remote endpoint maps to at most one client, and a
        /// later Listen for the same endpoint replaces the earlier entry.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, ISharedUdpClient> Listeners = new System.Collections.Generic.Dictionary<string, ISharedUdpClient>();
        private IPEndPoint _endPoint;

        public void Listen(int port, CancellationToken cancellationToken, string endPointIp, int endPointPort, INetworkInterface interInterface = null)
        {
            _endPoint = new IPEndPoint(IPAddress.Parse(endPointIp), endPointPort);

            lock (ListenerLock)
            {
                Listeners[_endPoint.ToString()] = this;
            }

            if (interInterface != null && !interInterface.IsUsable)
            {
                throw new System.InvalidOperationException("Cannot listen UDP from unusable network interface.");
            }

            IPEndPoint activeEndPoint = new IPEndPoint(interInterface != null ? IPAddress.Parse(interInterface.IpAddress) : IPAddress.Any, port);
            _nativeClient = new System.Net.Sockets.UdpClient
                {
                    ExclusiveAddressUse = false
                };
            // ReuseAddress together with non-exclusive use lets other instances bind the same
            // local port.
            _nativeClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _nativeClient.Client.Bind(activeEndPoint);

            
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    IPEndPoint strickyEndPoint = new IPEndPoint(IPAddress.Any, 0);

                    byte[] data = _nativeClient.Receive(ref strickyEndPoint);

                    ISharedUdpClient listener;
                    
                    lock (ListenerLock)
                    {
                        if (!Listeners.TryGetValue(strickyEndPoint.ToString(), out listener))
                        {
                            // Senders with no registered client are skipped without raising
                            // anything.
                            continue;
                        }
                    }

                    if (listener != null)
                    {
                        // The handler receives the socket-owning instance as sender, not the
                        // matched listener.
                        listener.DataReceived?.Invoke(this, data);
                    }
                }
                catch
                {
                    // Receive blocks, so cancellation takes effect only when a datagram arrives or
                    // Receive throws because the socket was closed. Errors that arrive without
                    // cancellation propagate out of Listen.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    throw;
                }
            }
        }

        public void Transmit(byte[] data)
        {
            // Does nothing before Listen has created the socket.
            _nativeClient?.Send(data, data.Length, _endPoint);
        }

        public bool IsInitialized()
        {
            return _nativeClient != null;
        }

        public EndPointUdpDataReceived DataReceived { get; set; }

        public void Dispose()
        {
            if (_endPoint != null)
            {
                lock (ListenerLock)
                {
                    Listeners.Remove(_endPoint.ToString());
                }
            }

            if (_nativeClient == null) return;
            _nativeClient.Close();
            _nativeClient = null;
        }
    }
}
