/*
 * FC addressing mode in two bits: bit 0 selects broadcast and bit 1 selects large addresses, so 3
 * is a broadcast with a large address.
 */
namespace GARDEZO.Core.Transport.FC.Protocol
{
    public enum AddressType
    {
        NoBroadcastSmallAddress = 0x00,
        BroadcastSmallAddress = 0x01,
        NoBroadcastLargeAddress = 0x02,
        BroadcastLargeAddress = 0x03
    }
}
