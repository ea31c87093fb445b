/*
 * Wraps a fixed 32-byte binary record of the trailer chain whose bytes are exposed as drive
 * status.
 */
using GARDEZO.Communication.ConfiguratorClient.Model.Base;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    public class DriveStatusPacket : BinaryDataPacket
    {
        public const ushort FixedPayloadLength = 32;

        public DriveStatusPacket(TrailerPacket trailer) : base(TrailerPacketOpCode.DriveStatusPacket, trailer, FixedPayloadLength)
        {
        }

        public DriveStatusPacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        public byte[] DriveStatus
        {
            // Returns the raw payload bytes; no field inside them is decoded here.
            get { return BinaryData; }
        }
    }
}
