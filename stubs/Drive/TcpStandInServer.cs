// Shared part of the stand-in drive's TCP servers (each stands in for one TCP port of a drive we lack).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Drive.Stub
{
    /// <summary>
    /// Listens on one address and port (port 0 takes a free one, see Port), serves each connection on a
    /// thread of its own, and on Dispose stops listening and closes the open connections.
    /// </summary>
    public abstract class TcpStandInServer : IDisposable
    {
        private readonly string _name;
        private readonly TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        protected TcpStandInServer(string name, string address, int port)
        {
            _name = name;
            _listener = new TcpListener(IPAddress.Parse(address), port);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>
        /// SO_REUSEADDR alone (not .NET's ReuseAddress, which adds SO_REUSEPORT on Linux): a restarted stand-in
        /// rebinds at once, while a second process on the same port still fails to bind.
        /// </summary>
        protected void ReuseAddress()
        {
            _listener.Server.SetRawSocketOption(1, 2, BitConverter.GetBytes(1));
        }

        protected void Listen()
        {
            _listener.Start();
            new Thread(Accept) { IsBackground = true, Name = _name + " accept" }.Start();
        }

        /// <summary>
        /// Serves one connection until it ends; the client is closed afterwards.
        /// </summary>
        protected abstract void Serve(TcpClient client);

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    lock (_clients)
                    {
                        _clients.Add(client);
                    }
                    new Thread(() => ServeAndForget(client)) { IsBackground = true, Name = _name + " client" }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                // The listener was stopped.
            }
        }

        private void ServeAndForget(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Serve(client);
                }
            }
            finally
            {
                lock (_clients)
                {
                    _clients.Remove(client);
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            lock (_clients)
            {
                foreach (var client in _clients)
                {
                    client.Close();
                }
                _clients.Clear();
            }
        }
    }
}
