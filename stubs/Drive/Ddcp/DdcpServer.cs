// Stand-in for the DDCP port of a VLT drive (TCP 5001): serves the in-memory drive to GARDEZO's DDCP client.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.DDCP.Transport;

namespace Drive.Stub.Ddcp
{
    /// <summary>
    /// Listens on one address and port (port 0 takes a free one, see Port) and answers every whole
    /// telegram a client sends; telegrams are read and written with GARDEZO's DDCPTelegram.
    /// </summary>
    public sealed class DdcpServer : IDisposable
    {
        public const int DefaultPort = 5001;

        private readonly TcpListener _listener;
        private readonly VltDrive _drive;
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        public DdcpServer(VltDrive drive, string address = "127.0.0.1", int port = DefaultPort)
        {
            _drive = drive;
            _listener = new TcpListener(IPAddress.Parse(address), port);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public DdcpServer Start()
        {
            _listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "DDCP accept" }.Start();
            return this;
        }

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
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "DDCP client" }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            var handler = new DdcpRequestHandler(_drive);
            var buffer = new byte[0];
            var chunk = new byte[4096];
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    int read;
                    while ((read = stream.Read(chunk, 0, chunk.Length)) > 0)
                    {
                        buffer = CustomBitConverter.Combine(buffer, chunk.ToByteArray(0, read));
                        while (buffer.Length >= 3)
                        {
                            var length = buffer.ToUInt16(1, true);
                            if (length < 6)
                            {
                                buffer = new byte[0];
                                break;
                            }
                            if (buffer.Length < length)
                            {
                                break;
                            }

                            var request = new DDCPTelegram(buffer.ToByteArray(0, length));
                            buffer = buffer.ToByteArray(length, buffer.Length - length);
                            var reply = handler.Handle(request, out var close);
                            stream.Write(reply.AsBinary, 0, reply.Length);
                            if (close)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException)
            {
                // The client went away.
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
