/*
 * Builds the answer to a received file telegram in a 7-byte buffer with length 5, address 1 and
 * type ReplyToFileTelegram. It adds a status code (NoError, Error or Abort) and the number of the
 * failed telegram, and computes the checksum last.
 */
using GARDEZO.Core.Transport.FC.FileSystem;
using GARDEZO.Core.Transport.FC.Protocol;

namespace GARDEZO.Communication.FC.Model
{
    public class ReplyToFileBlock : McTelegram, IReplyToFileBlock
    {
        private const byte RequestPayloadLength = 5;
        public enum Code : byte
        {
            NoError = 0,
            Error = 1,
            Abort = 2
        }

        public ReplyToFileBlock(Code code = Code.NoError, byte failedTelegramNo = 0) : base(new byte[7], 0, false)
        {
            STX = TelegramIdentity.FCMC;

            ar[1] = RequestPayloadLength;
            AddresType = AddressType.NoBroadcastSmallAddress;
            Address = 1;
            Type = TelegramType.ReplyToFileTelegram;

            ErrorCode = (byte)code;
            FailedTelegramNo = failedTelegramNo;

            // Runs after both fields are set; changing either field later needs another
            // CalculateChecksum.
            CalculateChecksum();
        }

        public byte ErrorCode
        {
            get => ar[PayloadOffset];

            set => ar[PayloadOffset] = value;
        }

        public byte FailedTelegramNo
        {
            get => ar[PayloadOffset + 1];

            set => ar[PayloadOffset + 1] = value;
        }
    }    
}
