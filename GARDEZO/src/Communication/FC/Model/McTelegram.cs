/*
 * Adds three things to the Telegram base: the TLG type code, the group taken from its top three
 * bits, and a CRC-based check byte. FileBlock, FileRequestBlock and ReplyToFileBlock derive from
 * it.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Common.Utils.Crc;
using GARDEZO.Core.Transport.FC.FileSystem;

namespace GARDEZO.Communication.FC.Model
{
    public class McTelegram : Telegram
    {
        public McTelegram(byte[] data, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        /// The shift keeps the top three bits of a one-byte TLG (shift 5) or a two-byte TLG (shift
        /// 13). For example, 0x42 gives 2 (Binary), 0x80 gives 4 (Legacy) and 0x21 gives 1
        /// (Process).
        /// </summary>
        public TelegramGroup Group => (TelegramGroup)(TLG >> (TlgLength == 2 ? 13 : 5));

        public TelegramType Type
        {
            get => (TelegramType)TLG;

            set
            {
                // Only one-byte codes are written, into buffer byte 3. Every code listed below
                // fits in one byte; a value over 0xFF throws.
                if ((ushort)value > 0xFF)
                {
                    throw new System.NotImplementedException("Setting two byte TLG not implemented");
                }

                ar[3] = (byte)value;
            }
        }

        public enum TelegramGroup : byte
        {
            Parameter = 0x00, // 000 Parameter access
            Process = 0x01, // 001 Process data
            Binary = 0x02, // 010 Binary data
            Legacy = 0x04, // 100 Legacy binary data
        }

        public enum TelegramType : ushort
        {
            DPV1BaseModeParameterAccess = 0x00,
            DPV0PPOType1 = 0x21,
            DPV0PPOType2 = 0x22,
            DPV0PPOType3 = 0x23,
            DPV0PPOType4 = 0x24,
            DPV0PPOType5 = 0x25,
            DPV0PPOType6 = 0x26,
            DPV0PPOType7 = 0x27,
            DPV0PPOType8 = 0x28,
            DPV0PPOType9 = 0x29,
            DPV0PPOType20 = 0x2A,
            TransferRequest = 0x40, // 64
            ReplyToTransferRequest = 0x41, // 65
            FileTelegram = 0x42, // 66
            ReplyToFileTelegram = 0x43, // 67
            FileRequest = 0x44, // 68
            Nack = 0x45, // 69
            ReadParameter = 0x80, // 128, read
            WriteParameter = 0x81, // 129, write
            PingParameter = 0x82, // 130
        }

        /// <summary>
        /// The CRC covers PayloadLength + 3 bytes starting at Offset, the first byte of the
        /// telegram.
        /// </summary>
        protected override byte GenerateBcc()
        {
            return CrcCalculator.Calculate(CustomBitConverter.ToByteArray(ar, Offset, PayloadLength + 3));
        }
    }
}
