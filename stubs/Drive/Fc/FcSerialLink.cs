// Stand-in for the RS-485 line to a VLT drive (a device we lack): an in-memory link to the FC responder.
using System;
using GARDEZO.Core.Communication.Media;

namespace Drive.Stub.Fc
{
    /// <summary>
    /// The client's data link for FcOverSerial: what the client transmits goes to an FC responder of
    /// the table, and the replies come back through DataReceived in small pieces, as a serial port
    /// hands over its bytes.
    /// </summary>
    public class FcSerialLink : IDataLink
    {
        private const int PieceSize = 8;

        private readonly FcDriveTable _table;
        private FcResponder _responder;

        public FcSerialLink(FcDriveTable table)
        {
            _table = table;
        }

        public event DataReceived DataReceived;

        public string Name => "StubFcSerial";

        public string ShortName => "StubFcSerial";

        public DataLinkState State => _responder != null ? DataLinkState.Connected : DataLinkState.Disconnected;

        public void Connect()
        {
            _responder = _responder ?? new FcResponder(_table);
        }

        public void Transmit(byte[] message)
        {
            var reply = _responder?.Receive(message) ?? Array.Empty<byte>();
            for (var position = 0; position < reply.Length; position += PieceSize)
            {
                var piece = new byte[Math.Min(PieceSize, reply.Length - position)];
                Array.Copy(reply, position, piece, 0, piece.Length);
                DataReceived?.Invoke(this, piece);
            }
        }

        public void Dispose()
        {
            _responder = null;
        }
    }
}
