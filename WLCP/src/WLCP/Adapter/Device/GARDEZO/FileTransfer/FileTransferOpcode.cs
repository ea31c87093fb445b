/*
 * Opcodes for file transfer: read and write each have a start and a continue step, alongside
 * delete, wait-timeout, file-system stats and end-of-transmission codes.
 */
namespace WLCP.Adapter.Device.GARDEZO.FileTransfer
{
    public enum FileTransferOpcode
    {
        FileTransferEot = 0x00,
        FileTransferReadStart = 0x01,
        FileTransferReadContinue = 0x02,
        FileTransferWriteStart = 0x03,
        FileTransferWriteContinue = 0x04,
        FileTransferDeleteFile = 0x05,
        FileTransferDeleteAll = 0x06,
        FileTransferSetWaitTimeout = 0x07,
        FileTransferGetFileSystemStats = 0x08
    }
}
