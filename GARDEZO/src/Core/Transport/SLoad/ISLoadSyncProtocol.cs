/*
 * A synchronous link that syncs, changes baud rate and sends. Replies come back as nullable bytes,
 * so check for null first.
 */
namespace GARDEZO.Core.Transport.SLoad
{
    public interface ISLoadSyncProtocol
    {
        bool ChangeBaudRate(int baudRate);
        bool Sync(int timeout = 8000);
        void Send(byte[] message);
        byte? SendAndReceive(byte[] message, int timeout = 0);
        byte? Read(int timeout = 0);
    }
}
