/*
 * Builds the request that starts a file transfer. The constructor fills a fresh buffer with start
 * byte, length, address, type and four request fields, then computes the checksum over them. The
 * payload holds the file identifier in bytes 0-1, the burst count in byte 2, the data size per
 * telegram in byte 3 and the minimum gap in bytes 4-5.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.FC.FileSystem;
using GARDEZO.Core.Transport.FC.Protocol;

namespace GARDEZO.Communication.FC.Model
{
    public class FileRequestBlock : McTelegram, IFileRequestBlock
    {
        private const byte RequestPayloadLength = 9;
        private const byte DefaultNoOfTelegramsInBurst = 10;
        private const byte DefaultSizeOfFileDataInTelegram = 248;

        /// <summary>
        /// The buffer is RequestPayloadLength + 2 bytes, matching the length byte written below
        /// plus the start and length bytes. CalculateChecksum runs last so it covers every field
        /// set before it.
        /// </summary>
        public FileRequestBlock(ushort fileIdentifier) : base(new byte[RequestPayloadLength + 2], 0, false)
        {
            STX = TelegramIdentity.FCMC;

            ar[1] = RequestPayloadLength;
            AddresType = AddressType.NoBroadcastSmallAddress;
            Address = 1;
            Type = TelegramType.FileRequest;

            FileIdentifier = fileIdentifier;
            NoOfTelegramsInBurst = DefaultNoOfTelegramsInBurst;
            SizeOfFileDataInTelegram = DefaultSizeOfFileDataInTelegram;
            MinTimeBetweenTelegrams = 0;

            CalculateChecksum();
        }

        public ushort FileIdentifier
        {
            get => CustomBitConverter.ToUInt16(ar, PayloadOffset, IsLittleEndian);

            set => CustomBitConverter.SetBytes(ar, PayloadOffset, value, IsLittleEndian);
        }

        public byte NoOfTelegramsInBurst
        {
            get => ar[PayloadOffset + 2];

            set => ar[PayloadOffset + 2] = value;
        }

        public byte SizeOfFileDataInTelegram
        {
            get => ar[PayloadOffset + 3];

            // Values above 248 are stored as 248, so 255 becomes 248. None of these setters redo
            // the checksum, so call CalculateChecksum after changing any field.
            set => ar[PayloadOffset + 3] = value > DefaultSizeOfFileDataInTelegram ? DefaultSizeOfFileDataInTelegram : value;
        }

        public ushort MinTimeBetweenTelegrams
        {
            get => CustomBitConverter.ToUInt16(ar, PayloadOffset + 4, IsLittleEndian);

            set => CustomBitConverter.SetBytes(ar, PayloadOffset + 4, value, IsLittleEndian);
        }
    }
}
