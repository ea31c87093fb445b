/*
 * Holds a virtual file system write request. Its frame has the same nine 2-byte fields as the read
 * record, then a 2-byte record length at byte 18, then the record data itself. RecordLength is
 * derived from RecordData, so the announced length always follows the data that is set.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Device.NXBase.Transport.Vfs {
    public class NXVfsWriteRecord : DataPointerBase, IVfsWriteRecord {
        public NXVfsWriteRecord(bool isLittleEndian = false) : base(null, 0, isLittleEndian) {}

        public VfsCommand Index { get; internal set; }
        public ushort Pool { get; internal set; }
        public ushort DirectoryType { get; internal set; }
        public ushort DirectoryNumber { get; internal set; }
        public ushort FileType { get; internal set; }
        public ushort FileNumber { get; internal set; }
        public ushort RecordType { get; internal set; }
        public ushort RecordNumber { get; internal set; }
        public ushort TransferBlock { get; internal set; }
        /// <summary>
        /// The length is cast to ushort, so data longer than 65535 bytes wraps to a smaller value;
        /// null data counts as 0.
        /// </summary>
        public ushort RecordLength => RecordData == null ? (ushort) 0 : (ushort) RecordData.Length;
        public byte[] RecordData { get; internal set; }

        /// <summary>
        /// Hides the base Data with new; access through a DataPointerBase reference reaches the
        /// base member.
        /// </summary>
        public new byte[] Data {
            get {
                // Twenty header bytes: ten 2-byte fields, with RecordLength last at offset 18.
                byte[] v = new byte[20];

                CustomBitConverter.SetBytes(v, 0, (ushort) Index, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 2, Pool, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 4, DirectoryType, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 6, DirectoryNumber, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 8, FileType, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 10, FileNumber, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 12, RecordType, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 14, RecordNumber, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 16, TransferBlock, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 18, RecordLength, IsLittleEndian);

                // Without record data the frame is just the 20-byte header.
                if(RecordData != null)
                    v = CustomBitConverter.Combine(v, RecordData);

                return v;
            }
        }

        public override string ToString() {
            return string.Format("index={0}, pool={1}, dirType{2}, dirNum={3}, fileType={4}, fileNum={5}, recType={6}, recNum={7}, tb={8}, recLen={9}",
                Index, Pool, DirectoryType, DirectoryNumber, FileType, FileNumber, RecordType, RecordNumber, TransferBlock,
                RecordLength);
        }
    }
}
