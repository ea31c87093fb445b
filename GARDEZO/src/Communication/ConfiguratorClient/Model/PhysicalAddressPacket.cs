/*
 * Holds a six-byte physical (MAC) address as a binary record of the trailer chain.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    public class PhysicalAddressPacket : BinaryDataPacket
    {
        public const ushort FixedPayloadLength = 6;

        public PhysicalAddressPacket(TrailerPacket trailer) : base(TrailerPacketOpCode.PhysicalAddressPacket, trailer, FixedPayloadLength)
        {
        }

        public PhysicalAddressPacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        public byte[] MacAddress
        {
            get { return BinaryData;}
            // ConfiguratorClient uses the setter to echo a device's MAC back in its
            // acknowledgement, and FindData formats the getter's bytes as colon-separated hex.
            set { BinaryData = value; }
        }
    }
}
