namespace WLCP.Core.Connection
{
    /// <summary>
    /// Status of a file transfer operation, as sent in the telegram's status byte.
    /// </summary>
    public enum FileTransferStatusCode
    {
        Ok = 0,
        OperationFailed,
        OperationCancelled,
        ServerReadTimeout,
        ServerWriteTimeout
    }
}
