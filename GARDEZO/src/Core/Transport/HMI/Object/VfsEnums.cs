using System;

namespace GARDEZO.Core.Transport.HMI.Object
{
    /// <summary>
    /// Values 1 to 9 select a store object. Values 10 to 12 are transfer commands.
    /// </summary>
    public enum VfsCommand
    {
        VFS_POOL_OBJ = 1,
        VFS_DCB_OBJ = 2,
        VFS_FCB_OBJ = 3,
        VFS_RCB_OBJ = 4,
        VFS_RECORD_OBJ = 5,
        VFS_FILE_LENGTH_OBJ = 6,
        VFS_POOL_ERASE_OBJ = 7,
        VFS_DELETE_CB_OBJ = 8,
        VFS_FREE_MEM_OBJ = 9,

        // FTP commands:
        VFS_OPEN_CMD = 10,
        VFS_CLOSE_CMD = 11,
        VFS_MSG_BLOCK_SIZE_CMD = 12,
    }

    public enum PoolType
    {
        APPLICATION_POOL = 1,
        SYSTEM_POOL = 2
    }

    public enum RecordType
    {
        LANGUAGE_DEFINITION_RECORD = 10,
        TEXT_STRING_RECORD = 11,
        CONVERSION_TABLE_RECORD = 12,
        VECTOR_DEFINITION_RECORD = 19
    }

    public enum VFSFileType
    {
        PANEL_DEFINITION_FILE = 1,
        APPLICATION_TASK_FILE = 3,
        TEXT_STRING_FILE   = 4
    }

    public enum VfsError
    {
        /// <summary>
        /// Returned as the ushort status of the IVfsObject calls.
        /// </summary>
        VFS_OK = 0,                     /* operation completed with no errors */
        VFS_ERROR = 1,                  /* operation terminated with an error*/
        VFS_UNKNOWN_POOL = 2,          /* unknown pool number */
        VFS_UNKNOWN_DCB = 3,           /* unknown DCB number */
        VFS_UNKNOWN_FCB = 4,           /* unknown FCB number */
        VFS_UNKNOWN_RCB = 5,           /* unknown RCB number */
        VFS_UNKNOWN_RECORD = 6,        /* unknown record */
        VFS_CB_ALREADY_EXISTS = 7,     /* control block already exists */
        VFS_POOL_IS_FULL = 8,          /* pool is full */
        VFS_POOL_IS_NOT_OPEN = 9,      /* pool is not open */
        VFS_POOL_IS_OPEN = 10,          /* pool is open, operation canceled */
        VFS_MSG_BLOCK_INVALID = 11,     /* block size is not allowable */
        /// <summary>
        /// The drive refuses the command while the motor runs; retry only after it has stopped.
        /// </summary>
        VFS_MOTOR_IS_RUNNING = 12       /* motor is running. commmand not possible now */
    }
}
