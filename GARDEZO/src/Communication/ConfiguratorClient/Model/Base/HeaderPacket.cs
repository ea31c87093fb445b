/*
 * Models the one-byte header that comes before a chain of trailer packets: the first byte holds
 * the header opcode, and the trailer chain starts at the next byte. A header built from an opcode
 * owns a one-byte buffer and keeps the supplied trailer object, while a parsed header creates its
 * trailer on demand from the buffer.
 */
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.ConfiguratorClient.Model.Base
{
    public class HeaderPacket : PacketBase
    {
        private readonly TrailerPacket _trailerPacket;

        /// <summary>
        /// The one-byte buffer holds only the opcode; the trailer chain is kept as an object, not
        /// in this buffer.
        /// </summary>
        public HeaderPacket(HeaderPacketOpCode code, TrailerPacket trailerPacket) : this(new byte[1], 0)
        {
            _trailerPacket = trailerPacket;
            Code = code;
        }

        public HeaderPacket(byte[] data = null, int offset = 0, bool isLittleEndian = true) : base(data, offset,
            isLittleEndian)
        {
        }

        public HeaderPacketOpCode Code
        {
            get => (HeaderPacketOpCode)Type;
            set => Type = (byte)value;
        }

        public byte[] AllData
        {
            get
            {
                // One header byte plus the whole serialized chain, e.g. a header followed only by
                // a LastPacket trailer yields 1 + 3 = 4 bytes.
                var data = new byte[Trailer.AllData.Length + 1];

                data[0] = Type;
                System.Buffer.BlockCopy(Trailer.AllData, 0, data, 1, data.Length - 1);

                return data;
            }
        }

        #region Support methods

        /// <summary>
        /// A trailer supplied to the constructor takes precedence; otherwise a new trailer view is
        /// parsed on each access from the byte after the header.
        /// </summary>
        public TrailerPacket Trailer => _trailerPacket ?? CreateTrailer(ar, Offset + 1, IsLittleEndian);

        #endregion

        #region Fields

        private byte Type
        {
            get => ar.ToByte(Offset, IsLittleEndian);
            set => ar.SetBytes(Offset, value, IsLittleEndian);
        }

        #endregion
    }
}
