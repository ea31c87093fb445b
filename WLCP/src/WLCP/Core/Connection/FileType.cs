namespace WLCP.Core.Connection
{
    /// <summary>
    /// Kind of file on the LCP, sent as a byte in the telegram header.
    /// </summary>
    public enum FileType : byte
    {
        /// <summary>
        /// Metadata (name, drive type, time) of an LCP backup; same number as its backup.
        /// </summary>
        LcpBackupMetadata = 0x20,

        /// <summary>
        /// The parameters of an LCP backup.
        /// </summary>
        LcpBackup = 0x21
    }
}
