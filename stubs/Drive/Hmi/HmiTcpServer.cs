// Stand-in for the HMI TCP port of an NXP drive (a device we lack): serves the object model on 65381.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Drive.Stub.Hmi
{
    /// <summary>
    /// Listens on address:65381 and serves each connection with an M-platform HMI session over one
    /// object model. The drive speaks first (a NULL_M), as the client waits for a frame to go online.
    /// </summary>
    public class HmiTcpServer : IDisposable
    {
        public const int DefaultPort = 65381;

        private readonly HmiObjectModel _model;
        private readonly TcpListener _listener;
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();

        public HmiTcpServer(HmiObjectModel model, string address = "127.0.0.1", int port = DefaultPort)
        {
            _model = model;
            _listener = new TcpListener(IPAddress.Parse(address), port);
            // SO_REUSEADDR alone (not .NET's ReuseAddress, which adds SO_REUSEPORT on Linux): a restarted stand-in
            // rebinds at once, while a second process on the same port still fails to bind.
            _listener.Server.SetRawSocketOption(1, 2, BitConverter.GetBytes(1));
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        public void Dispose()
        {
            _stop.Cancel();
            _listener.Stop();
        }

        private async Task AcceptLoop()
        {
            while (!_stop.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync(_stop.Token);
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                client.NoDelay = true;
                var stream = client.GetStream();
                using (var session = new HmiFrameSession(_model, bytes => stream.Write(bytes, 0, bytes.Length), true))
                {
                    var buffer = new byte[2048];
                    try
                    {
                        int count;
                        while (!_stop.IsCancellationRequested && (count = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            var chunk = new byte[count];
                            Array.Copy(buffer, chunk, count);
                            session.Receive(chunk);
                        }
                    }
                    catch (Exception)
                    {
                        // Connection closed by the client.
                    }
                }
            }
        }
    }
}
