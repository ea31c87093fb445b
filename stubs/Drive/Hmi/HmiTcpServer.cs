// Stand-in for the HMI TCP port of an NXP drive (a device we lack): serves the object model on 65381.
using System;
using System.Net.Sockets;

namespace Drive.Stub.Hmi
{
    /// <summary>
    /// Listens on address:65381 and serves each connection with an M-platform HMI session over one
    /// object model. The drive speaks first (a NULL_M), as the client waits for a frame to go online.
    /// </summary>
    public class HmiTcpServer : TcpStandInServer
    {
        public const int DefaultPort = 65381;

        private readonly HmiObjectModel _model;

        public HmiTcpServer(HmiObjectModel model, string address = "127.0.0.1", int port = DefaultPort)
            : base("HMI", address, port)
        {
            _model = model;
            ReuseAddress();
        }

        public void Start()
        {
            Listen();
        }

        protected override void Serve(TcpClient client)
        {
            try
            {
                client.NoDelay = true;
                var stream = client.GetStream();
                using (var session = new HmiFrameSession(_model, bytes => stream.Write(bytes, 0, bytes.Length), true))
                {
                    var buffer = new byte[2048];
                    int count;
                    while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        var chunk = new byte[count];
                        Array.Copy(buffer, chunk, count);
                        session.Receive(chunk);
                    }
                }
            }
            catch (Exception)
            {
                // Connection closed by the client or by Dispose.
            }
        }
    }
}
