/*
 * Reads and writes the fields of a DDCP telegram in place over a byte array, starting at Offset.
 * The fields are a request id byte, a 2-byte length, the message type, the type header, the
 * message data and a trailing CRC byte. Length counts the whole telegram, so the data part is
 * Length minus the 6 fixed bytes.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Common.Utils.Crc;

namespace GARDEZO.Communication.DDCP.Transport
{
    public abstract class DDCPTelegramBase : DataPointerBase
    {
        protected const int SizeWithoutData = 6;

        /// <summary>
        /// Without a buffer, a new array of 6 plus data bytes is made at offset 0 and its Length
        /// field is written. With a buffer, every field, Length included, is read from it as it
        /// stands.
        /// </summary>
        internal DDCPTelegramBase(byte[] asBinary = null, int offset = 0, int messageDataSize = 0, bool isLittleEndian = true) 
            : base(asBinary ?? new byte[SizeWithoutData + messageDataSize], asBinary == null ? 0 : offset, isLittleEndian)
        {
            if (asBinary != null)
            {
                return;
            }
            Length = (ushort) (SizeWithoutData + messageDataSize);
        }

        protected byte RequestIdField
        {
            get { return ar.ToByte(Offset, IsLittleEndian); }
            set { ar.SetBytes(Offset, value, IsLittleEndian); }
        }

        //
        // Summary:
        //     Gets/sets Length of the telegram
        public ushort Length
        {
            get { return ar.ToUInt16(Offset + 1, IsLittleEndian); }
            set { ar.SetBytes(Offset + 1, value, IsLittleEndian); }
        }

        //
        // Summary:
        //     Gets/sets MessageType of the telegram
        public byte MessageType
        {
            get { return ar.ToByte(Offset + 3, IsLittleEndian); }
            set { ar.SetBytes(Offset + 3, value, IsLittleEndian); }
        }

        //
        // Summary:
        //     Gets/sets TypeHeader of the telegram
        public byte TypeHeader
        {
            get { return ar.ToByte(Offset + 4, IsLittleEndian); }
            set { ar.SetBytes(Offset + 4, value, IsLittleEndian); }
        }

        //
        // Summary:
        //     Gets/sets the message data of the telegram
        public byte[] MessageData
        {
            // Example: Length 8 puts two data bytes at Offset+5 and Offset+6 and the CRC at
            // Offset+7.
            get { return ar.ToByteArray(Offset + 5, Length - 6); }
            set { ar.SetBytes(Offset + 5, value, 0, Length - 6); }
        }

        public byte Crc
        {
            get { return ar.ToByte(Offset + Length - 1, IsLittleEndian); }
            set { ar.SetBytes(Offset + Length - 1, value, IsLittleEndian); }
        }

        public byte[] AsBinary
        {
            get { return ar.ToByteArray(Offset, Length); }
        }

        public byte CalculateCrc()
        {
            // The CRC covers only the message data, not the header bytes.
            return CrcCalculator.Calculate(MessageData);
        }
    }
}
