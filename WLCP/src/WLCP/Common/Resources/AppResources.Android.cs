namespace WLCP.Common.Resources
{
    /// <summary>
    /// Texts the Android screens show themselves.
    /// </summary>
    public static partial class AppResources
    {
        public static string Lcp_NoBackupsPhone => "There are no backups on the phone.";
        public static string Lcp_NoBackupsDrive => "There are no backups on the drive.";
    }
}
