using System;

namespace GARDEZO.Core.Transport.DDCP.Control
{
    /// <summary>
    /// Reply bits after a key press; several LEDs may be reported together.
    /// </summary>
    [Flags]
    public enum KeyPressStatus
    {
        KeyPressHandled = 0x01,
        AutoLedOn = 0x02,
        OffLedOn = 0x04,
        HandLedOn = 0x08,
        RemoteRefActive = 0x10,
        LocalRefActive = 0x20,
        /// <summary>
        /// The drive answered with no status bits: the key press was not handled.
        /// </summary>
        Rejected = 0x00,
        /// <summary>
        /// The drive sent an empty reply: it waits for the second key of a combination.
        /// </summary>
        WaitSecondKeyPress = 0x40
    }
}
