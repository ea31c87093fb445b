namespace WLCP.Common.Source.Helpers.LCPCopyModels.LCPRestoreModel
{
    /// <summary>
    /// A backup on the phone (FilePath) or on the drive's panel (Number).
    /// </summary>
    public class LCPRestoreItem : ILCPRestoreItem
    {
        public LCPRestoreItem(string displayName, string filePath, int number)
        {
            DisplayName = displayName;
            FilePath = filePath;
            Number = number;
        }

        public string DisplayName { get; }

        public bool Selected { get; set; }

        /// <summary>
        /// Full path of the backup file on the phone; null for a backup on the drive.
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// File number of the backup on the drive's panel; -1 for a backup on the phone.
        /// </summary>
        public int Number { get; }
    }
}
