/*
 * Holds fixed English texts for the backup, wizard and help screens, each returned by a static
 * property, so each read gives the same string. The texts with {0} are format strings that
 * string.Format fills with one argument.
 */
namespace WLCP.Common.Resources
{
    /// <summary>
    /// Texts of the LCP copy (backup and restore), wizard and help screens.
    /// </summary>
    public static partial class AppResources
    {
        public static string Lcp_CancelLabel => "Cancel";
        public static string Lcp_DeleteLabel => "Delete";
        public static string Lcp_ExportLabel => "Export";
        public static string Lcp_RestoreTitle => "Restore";
        public static string Lcp_SelectAllLabel => "Select all";
        public static string Lcp_SelectedText => "selected";
        public static string Lcp_PhoneTitle => "Back up to phone";
        public static string Lcp_DriveTitle => "Back up to drive";
        public static string Lcp_SpinnerHeader => "Setups to back up";
        public static string Lcp_FilenameHeader => "Backup name";
        public static string Lcp_FilenameHint => "Enter a name";
        public static string Lcp_ExportHeaderPhone => "Export backups from phone";
        public static string Lcp_ExportHeaderDrive => "Export backups from drive";
        public static string Lcp_DeleteHeaderPhone => "Delete backups from phone";
        public static string Lcp_DeleteHeaderDrive => "Delete backups from drive";
        public static string Lcp_OptionActiveSetup => "Active setup";
        /// <summary>
        /// Example: formatting with 2 gives "Setup 2".
        /// </summary>
        public static string Lcp_OptionSetup => "Setup {0}";
        public static string Lcp_OptionAllSetups => "All setups";
        /// <summary>
        /// Example: formatting with 3 gives "Backup 3".
        /// </summary>
        public static string Lcp_UnnamedBackup => "Backup {0}";
        public static string Lcp_ErrorTitle => "LCP copy";
        public static string Lcp_NoNameMessage => "Enter a name for the backup.";
        public static string Lcp_NoOptionMessage => "Choose the setups to back up.";
        public static string Lcp_NoSelectionMessage => "Choose a backup first.";
        public static string Lcp_NoSpaceMessage => "The drive has no room for another backup.";
        /// <summary>
        /// The single argument is placed after the colon; for example, formatting with "timeout"
        /// gives "The backup failed: timeout".
        /// </summary>
        public static string Lcp_BackupFailedMessage => "The backup failed: {0}";
        public static string Lcp_BackupDone => "Backup saved";
        public static string Lcp_RestoreNotSupportedMessage => "This drive does not support restoring a backup.";
        public static string Lcp_RestoreFailedMessage => "The restore failed: {0}";
        /// <summary>
        /// {0} takes one string, so several parameter names must be joined before formatting, for
        /// example "Ramp time, Max speed".
        /// </summary>
        public static string Lcp_RestorePartlyMessage => "These parameters could not be restored: {0}";
        public static string Lcp_RestoreDone => "Backup restored";
        public static string Lcp_RestoreCancelled => "Restore cancelled";
        /// <summary>
        /// Example: formatting with 3 gives "Delete the 3 chosen backups?".
        /// </summary>
        public static string Lcp_DeleteQuestion => "Delete the {0} chosen backups?";
        public static string Lcp_PermissionMessage => "The app needs access to the phone's storage for this.";
        public static string Lcp_ImportInvalidMessage => "The file is not a backup.";
        public static string Lcp_ImportDone => "Backup imported";
        public static string Lcp_ImportedName => "Imported backup";

        public static string Wizard_Title => "Setup wizard";
        public static string Wizard_Next => "Next";
        public static string Wizard_Back => "Back";
        /// <summary>
        /// Returns the same text as Wizard_Title, but it is a separate property, so changing one
        /// text does not change the other.
        /// </summary>
        public static string Wizard_ErrorTitle => "Setup wizard";
        public static string Wizard_StartFailedMessage => "The drive could not start the wizard.";
        public static string Wizard_ValueRejectedMessage => "The drive did not accept the value.";

        public static string Help_ChatbotTitle => "Help";
        public static string Help_NoAnswer => "The help service did not answer. Check the phone's internet connection and try again.";
    }
}
