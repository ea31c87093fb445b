/*
 * Holds the addressing fields of a virtual file system read request and serialises them into an
 * 18-byte frame of nine 2-byte fields in the record's byte order. TransferBlock has a public
 * setter so NXVfsObject.SendRead can advance it between blocks, while the other fields are set
 * only inside the assembly.
 */
using System;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Device.NXBase.Transport.Vfs {
    public class NXVfsReadRecord : DataPointerBase, IVfsReadRecord {
        public NXVfsReadRecord(bool isLittleEndian = false) : base(null, 0, isLittleEndian) {}

        public VfsCommand Index { get; internal set; }
        public ushort Pool { get; internal set; }
        public ushort DirectoryType { get; internal set; }
        public ushort DirectoryNumber { get; internal set; }
        public ushort FileType { get; internal set; }
        public ushort FileNumber { get; internal set; }
        public ushort RecordType { get; internal set; }
        public ushort RecordNumber { get; internal set; }
        public ushort TransferBlock { get; set; }

        /// <summary>
        /// Declared with new, it hides the base Data, so code holding a DataPointerBase reference
        /// reaches the base member instead of this frame.
        /// </summary>
        public new byte[] Data {
            get {
                // The frame is rebuilt on every access, so later field changes such as a new
                // TransferBlock appear in the next read of Data.
                byte[] v = new byte[18];

                CustomBitConverter.SetBytes(v, 0, (ushort) Index, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 2, Pool, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 4, DirectoryType, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 6, DirectoryNumber, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 8, FileType, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 10, FileNumber, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 12, RecordType, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 14, RecordNumber, IsLittleEndian);
                CustomBitConverter.SetBytes(v, 16, TransferBlock, IsLittleEndian);
                return v;
            }
        }
    }
}
