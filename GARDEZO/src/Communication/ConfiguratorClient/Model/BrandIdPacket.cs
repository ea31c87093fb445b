/*
 * Wraps a fixed 16-byte binary record of the trailer chain; BrandId hands back the raw payload
 * bytes from the binary base without interpreting them.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    /// <summary>
    /// A 16-byte binary payload that uses the BrandIdPacket opcode.
    /// </summary>
    public class BrandIdPacket : BinaryDataPacket
    {
        public const ushort FixedPayloadLength = 16;

        /// <summary>
        /// Packets built here reserve FixedPayloadLength, 16, payload bytes.
        /// </summary>
        public BrandIdPacket(TrailerPacket trailer) : base(TrailerPacketOpCode.BrandIdPacket, trailer, FixedPayloadLength)
        {
        }

        public BrandIdPacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        public byte[] BrandId
        {
            get { return BinaryData; }
        }
    }
}
