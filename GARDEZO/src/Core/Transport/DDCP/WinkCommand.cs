/*
 * Byte commands that start and stop the drive's wink indication; StartWink is zero.
 */
namespace GARDEZO.Core.Transport.DDCP;

public enum WinkCommand : byte
{
    StartWink = 0x00,
    StopWink = 0x01
}
