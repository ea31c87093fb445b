/*
 * Exposes a fixed 32-byte binary record of the trailer chain as a drive serial number string.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    public class DriveSerialNumberPacket : BinaryDataPacket
    {
        public const ushort FixedPayloadLength = 32;

        public DriveSerialNumberPacket(TrailerPacket trailer) : base(TrailerPacketOpCode.DriveSerialNumberPacket, trailer, FixedPayloadLength)
        {
        }

        public DriveSerialNumberPacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        public string DriveSerialNumber
        {
            // Converts the binary payload to text from its first byte; the property is read-only,
            // so this packet offers no way to write a serial.
            get { return CustomBitConverter.ToString(BinaryData, 0); }
        }
    }
}
