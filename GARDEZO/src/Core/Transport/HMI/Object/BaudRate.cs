/*
 * Codes for serial speeds. The stored values are codes, not rates: Br9600 is 4. There is no zero
 * member.
 */
namespace GARDEZO.Core.Transport.HMI.Object;

public enum BaudRate
{
    Br1200 = 0x01,
    Br2400 = 0x02,
    Br4800 = 0x03,
    Br9600 = 0x04,
    Br14400 = 0x05,
    Br19200 = 0x06,
    Br38400 = 0x07,
    Br57600 = 0x08,
    Br115200 = 0x09,
    Br230400 = 0x0A,
    Br460800 = 0x0B
}
