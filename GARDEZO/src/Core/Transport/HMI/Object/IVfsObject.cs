/*
 * Moves data to and from a virtual file system. SendCommand opens, closes or erases a pool,
 * SendWrite sends raw bytes, and SendRead fills output bytes for a read record. Each returns a
 * bool with a ushort status.
 */
namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IVfsObject
    {
        bool SendWrite(byte[] data, out ushort status);
        bool SendCommand(VfsOperation operation, ushort poolNumber, out ushort status);
        /// <summary>
        /// The record is passed by ref, and TransferBlock is its only settable member, so the block
        /// number can change between successive reads of the same record.
        /// </summary>
        bool SendRead(ref IVfsReadRecord record, out ushort status, out byte[] outputData);
    }

    public interface IVfsReadRecord
    {
        VfsCommand Index { get; }
        ushort Pool { get; }
        ushort DirectoryType { get; }
        ushort DirectoryNumber { get; }
        ushort FileType { get; }
        ushort FileNumber { get; }
        ushort RecordType { get; }
        ushort RecordNumber { get; }
        ushort TransferBlock { get; set; }
        byte[] Data { get; }
    }

    public interface IVfsWriteRecord
    {
        VfsCommand Index { get; }
        ushort Pool { get; }
        ushort DirectoryType { get; }
        ushort DirectoryNumber { get; }
        ushort FileType { get; }
        ushort FileNumber { get; }
        ushort RecordType { get; }
        ushort RecordNumber { get; }
        ushort TransferBlock { get; }
        ushort RecordLength { get; }
        byte[] RecordData { get; }
        byte[] Data { get; }
    }

    public interface IVfsWriteStruct
    {
        IVfsWriteRecord RecordStruct { get; }
        string Name { get; }
        ushort Attributes { get; }
        string LoadDate { get; }
        byte[] Data { get; }
    }

    public enum VfsOperation
    {
        /// <summary>
        /// Open 10, Close 11 and Erase 7 equal VfsCommand's VFS_OPEN_CMD, VFS_CLOSE_CMD and
        /// VFS_POOL_ERASE_OBJ.
        /// </summary>
        Open = 10,
        Close = 11,
        Erase = 7
    }
}
