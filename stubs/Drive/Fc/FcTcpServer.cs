// Stand-in for the FC-protocol TCP port of a VLT drive (a device we lack): serves the parameter table on 4000.
using System;
using System.Net.Sockets;

namespace Drive.Stub.Fc
{
    /// <summary>
    /// Listens on address:port and answers FC telegrams on each connection from one shared table.
    /// </summary>
    public class FcTcpServer : TcpStandInServer
    {
        public const int DefaultPort = 4000;

        private readonly FcDriveTable _table;

        public FcTcpServer(FcDriveTable table, string address = "127.0.0.1", int port = DefaultPort)
            : base("FC", address, port)
        {
            _table = table;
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
                var responder = new FcResponder(_table);
                var buffer = new byte[2048];
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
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
                // Connection closed by the client or by Dispose.
            }
        }
    }
}
