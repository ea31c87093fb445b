/*
 * Acknowledge codes: Ack is 0x06 and Nack is 0x0F. Both are stored in the enum's default int type.
 */
namespace GARDEZO.Core.Transport.DDCP {
    public enum Acknowledge {
        Ack = 0x06,
        Nack = 0x0F
    };
}
