/*
 * Two fixed-length trailer packets of 32 bytes each: a software identifier read from the payload,
 * and user-specific data exposed as a string that can be read and written. Both supply their size
 * to GetFixedPayloadLength through FixedPayloadLength, and CreateTrailer produces them when it
 * parses a chain.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    public class SoftwareIdPacket : BinaryDataPacket
    {
        public const ushort FixedPayloadLength = 32;

        public SoftwareIdPacket(TrailerPacket trailer)
            : base(TrailerPacketOpCode.SoftwareIdPacket, trailer, FixedPayloadLength)
        {
        }

        public SoftwareIdPacket(byte[] data, int offset = 0, bool isLittleEndian = true) :
            base(data, offset, isLittleEndian)
        {
        }

        public string SoftwareId => CustomBitConverter.ToString(BinaryData, 0, 0);
    }

    public class UserSpecificDataPacket : BinaryDataPacket
    {
        public const ushort FixedPayloadLength = 32;

        public UserSpecificDataPacket(TrailerPacket trailer)
            : base(TrailerPacketOpCode.UserSpecificDataPacket, trailer, FixedPayloadLength)
        {
        }

        public UserSpecificDataPacket(byte[] data, int offset = 0, bool isLittleEndian = true) :
            base(data, offset, isLittleEndian)
        {
        }

        public string UserSpecificData
        {
            // Works directly on the packet buffer at PayloadOffset, bounded by PayloadLength,
            // rather than on a BinaryData copy.
            get => CustomBitConverter.ToString(ar, PayloadOffset, PayloadLength);

            set => CustomBitConverter.SetBytes(ar, PayloadOffset, value, PayloadLength, false);
        }
    }
}
