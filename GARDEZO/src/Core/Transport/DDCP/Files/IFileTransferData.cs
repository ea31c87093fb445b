/*
 * Result of one file fetch: size, data bytes, an end-of-transmission flag and a one-byte CRC.
 */
namespace GARDEZO.Core.Transport.DDCP.Files;

public interface IFileTransferData
{
    uint Size { get; }
    byte[] FileData { get; }
    bool Eot { get; }
    byte Crc { get; }
}
