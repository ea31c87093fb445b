/*
 * Single-byte reply codes; Ack 0x06 and Eot 0x04 match the ASCII ACK and EOT control characters.
 */
namespace GARDEZO.Core.Transport.DDCP;

public enum Reply : byte
{
    Ack = 0x06,
    Nack = 0x0F,
    Eot = 0x04
}
