/*
 * Ends a trailer chain, since it has no trailer of its own, and keeps its LRC checksum in the
 * payload-length field.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    public class LastTrailerPacket : TrailerPacket
    {
        public const ushort FixedPayloadLength = 0;

        public LastTrailerPacket() : base(TrailerPacketOpCode.LastPacket, null, FixedPayloadLength)
        {
        }

        public LastTrailerPacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        public byte Lrc
        {
            get { return (byte)PayloadLength; }
            private set { PayloadLength = value; }
        }

        public void CalculateLrc(byte[] bytes)
        {
            byte sum = 0;
            for (var i = 0; i < bytes.Length; i++)
            {
                sum += bytes[i];
            }

            // Negating the byte sum makes the sum plus Lrc zero modulo 256: a sum of 0x34 gives
            // Lrc 0xCC, and 0x34 + 0xCC = 0x100.
            Lrc = (byte)-((sbyte)sum);
        }
    }
}
