/*
 * Reads a received file telegram in place. It counts as Ok only when its type is FileTelegram and
 * its checksum is valid, and only then yields its file bytes.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.FC.FileSystem;

namespace GARDEZO.Communication.FC.Model
{
    public class FileBlock : McTelegram, IFileBlock
    {
        public FileBlock(byte[] data, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        public bool Ok => Type == TelegramType.FileTelegram && IsBccValid;

        /// <summary>
        /// The length byte plus 2 for itself and the start byte, so 9 gives 11.
        /// </summary>
        public byte TelegramByteLength => (byte)(ar[Offset + 1] + 2);

        public byte TelegramNumber => ar[PayloadOffset];

        public byte[] FileData => Ok ? CustomBitConverter.ToByteArray(ar, PayloadOffset + 1, PayloadLength - 2) : null;
    }
}
