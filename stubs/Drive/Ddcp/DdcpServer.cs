// Stand-in for the DDCP port of a VLT drive (TCP 5001): serves the in-memory drive to GARDEZO's DDCP client.
using System;
using System.Net.Sockets;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.DDCP.Transport;

namespace Drive.Stub.Ddcp
{
    /// <summary>
    /// Listens on one address and port (port 0 takes a free one, see Port) and answers every whole
    /// telegram a client sends; telegrams are read and written with GARDEZO's DDCPTelegram.
    /// </summary>
    public sealed class DdcpServer : TcpStandInServer
    {
        public const int DefaultPort = 5001;

        private readonly VltDrive _drive;

        public DdcpServer(VltDrive drive, string address = "127.0.0.1", int port = DefaultPort)
            : base("DDCP", address, port)
        {
            _drive = drive;
        }

        public DdcpServer Start()
        {
            Listen();
            return this;
        }

        protected override void Serve(TcpClient client)
        {
            lock (_drive)
            {
                _drive.Connections++;
            }
            var handler = new DdcpRequestHandler(_drive);
            var buffer = new byte[0];
            var chunk = new byte[4096];
            try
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
            catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException)
            {
                // The client went away.
            }
        }
    }
}
