/*
 * Exposes a fixed 32-byte binary record of the trailer chain as a serial number string.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    public class SerialNumberPacket : BinaryDataPacket
    {
        public const ushort FixedPayloadLength = 32;

        public SerialNumberPacket(TrailerPacket trailer) : base(TrailerPacketOpCode.SerialNumberPacket, trailer, FixedPayloadLength)
        {
        }

        public SerialNumberPacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        public string SerialNumber
        {
            // Text is converted from the first payload byte; the property is read-only.
            get { return CustomBitConverter.ToString(BinaryData, 0); }
        }
    }
}
