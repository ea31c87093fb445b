/*
 * Telegram fields: request id, 16-bit length, message type, type header, payload and a CRC byte.
 * AsBinary gives the byte form, and CalculateCrc returns a byte.
 */
namespace GARDEZO.Core.Transport.DDCP {
    public interface IDDCPTelegram {
        byte RequestId { get; set; }
        ushort Length { get; set; }
        byte MessageType { get; set; }
        byte TypeHeader { get; set; }
        byte[] MessageData { get; set; }
        byte Crc { get; set; }

        byte[] AsBinary { get; }

        byte CalculateCrc();
    }
}
