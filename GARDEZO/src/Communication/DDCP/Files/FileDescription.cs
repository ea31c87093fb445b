/*
 * Provides two read-only views used for file transfers. FileDescription decodes a directory entry
 * at Offset: a number byte, a type byte, a 32-bit size at Offset+2, a name length byte at Offset+6
 * and the name from Offset+7, for 7 + length bytes in all. FileTransferData pairs one data block
 * with the reply type and CRC that the caller supplies.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
// ReSharper disable ArrangeThisQualifier
// ReSharper disable UnusedMember.Global

namespace GARDEZO.Communication.DDCP.Files {
    public class FileDescription : DataPointerBase, Core.Transport.DDCP.Files.IFileDescription {
        /// <summary>
        /// Size of the complete pointer in bytes
        /// </summary>
        internal int Size => 7 + FileNameLength; // count of bytes
        
        internal FileDescription(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) {}

        public byte FileNumber => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);

        public Core.Transport.DDCP.FileType FileType
            => (Core.Transport.DDCP.FileType)CustomBitConverter.ToByte(ar, this.Offset + 1, IsLittleEndian);

        public uint FileSize => CustomBitConverter.ToUInt32(ar, this.Offset + 2, IsLittleEndian);

        public byte FileNameLength => CustomBitConverter.ToByte(ar, this.Offset + 6, IsLittleEndian);

        /// <summary>
        /// Example: a name length of 10 reads Offset+7 to Offset+16 and makes Size 17.
        /// </summary>
        public string FileName => CustomBitConverter.ToString(ar, this.Offset + 7, this.FileNameLength);
    }
    
    public class FileTransferData : DataPointerBase, Core.Transport.DDCP.Files.IFileTransferData {
        private readonly Core.Transport.DDCP.Reply _replyType;

        internal FileTransferData(byte[] data, Core.Transport.DDCP.Reply replyType, byte crc, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) {
            this._replyType = replyType;
            this.Crc = crc;
        }

        /// <summary>
        /// Size counts the whole array returned by FileData, whatever Offset is.
        /// </summary>
        public uint Size => (uint)FileData.Length;
        public byte[] FileData => ar;

        /// <summary>
        /// Decided only by the reply type passed to the constructor.
        /// </summary>
        public bool Eot => _replyType == Core.Transport.DDCP.Reply.Eot;

        /// <summary>
        /// CRC to be applied for transferring data
        /// </summary>
        public byte Crc { get; }
    }
}
