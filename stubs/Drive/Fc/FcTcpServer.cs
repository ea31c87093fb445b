// Stand-in for the FC-protocol TCP port of a VLT drive (a device we lack): serves the parameter table on 4000.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Drive.Stub.Fc
{
    /// <summary>
    /// Listens on address:port and answers FC telegrams on each connection from one shared table.
    /// </summary>
    public class FcTcpServer : IDisposable
    {
        public const int DefaultPort = 4000;

        private readonly FcDriveTable _table;
        private readonly TcpListener _listener;
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();

        public FcTcpServer(FcDriveTable table, string address = "127.0.0.1", int port = DefaultPort)
        {
            _table = table;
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
                var responder = new FcResponder(_table);
                var buffer = new byte[2048];
                try
                {
                    int count;
                    while (!_stop.IsCancellationRequested && (count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        var chunk = new byte[count];
                        Array.Copy(buffer, chunk, count);
                        var reply = responder.Receive(chunk);
                        if (reply.Length > 0)
                        {
                            stream.Write(reply, 0, reply.Length);
                        }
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
