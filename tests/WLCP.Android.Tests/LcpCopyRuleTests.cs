/*
 * Checks the rules of the LCP copy screen for backups on the phone. xUnit creates a new instance
 * for each test and disposes it afterwards. The constructor connects the drive, removes every
 * backup the app's IFileService lists and opens the LCP copy section's first entry. Dispose closes
 * any dialogs left open, returns to status and removes the backups again. Backups reach the app as
 * .wcp files in the phone's Download folder, picked up through the import tab. Results are read
 * from dialogs, the restore list and the drive's parameters.
 */
using System;
using System.IO;
using Android.Host;
using GalaSoft.MvvmLight.Ioc;
using WLCP.Common.Resources;
using WLCP.Core.Files;
using Xunit;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The rules LCP copy to and from the phone rests on, on the stand-in drive; each test starts
    /// with no backups on the phone.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class LcpCopyRuleTests : IDisposable
    {
        /// <summary>
        /// A minimal backup, whose Metadata entry of Type 0 gives the name "Fan B" that the backup
        /// list shows.
        /// </summary>
        private const string Backup =
            "{\"Setups\":[{\"Number\":1,\"Active\":true,\"Parameters\":[{\"Id\":\"1-22\",\"Cells\":[]}]}]," +
            "\"Metadata\":[{\"Type\":0,\"Value\":\"Fan B\"}]}";

        private readonly PhoneApp _app;

        public LcpCopyRuleTests(PhoneApp app)
        {
            _app = app;
            _app.ConnectStandInDrive();
            RemovePhoneBackups();
            PhoneApp.OpenSideMenu("side_menu_lcp_copy_toggle");
            // If the section was already open, the first tap closed it, so it is tapped again.
            if (!Phone.Show().Contains("item_name TextView \"Phone\""))
            {
                Phone.Tap("side_menu_lcp_copy_toggle");
            }

            Phone.Select("sideMenuListView", 0);
        }

        public void Dispose()
        {
            // Dialogs left by a failed test: Cancel, else OK.
            for (var i = 0; i < 3 && MainThread.Invoke(() => AppHost.CurrentDialog) != null; i++)
            {
                Phone.Tap(Phone.Show().Contains("android:button2 Button") ? "android:button2" : "android:button1");
            }

            _app.BackToStatus();
            RemovePhoneBackups();
        }

        [Fact]
        public void OnlyAChosenBackupOfTheDrivesTypeIsRestored()
        {
            // This backup carries a Metadata entry of Type 1 with the value NXP, and the failed
            // restore is expected to name that value.
            Import(
                "{\"Setups\":[{\"Number\":0,\"Active\":true,\"Parameters\":[{\"Id\":\"122\",\"DataType\":6," +
                "\"Cells\":[{\"Number\":0,\"Value\":\"5gA=\",\"FormattedValue\":\"230\"}]}]}]," +
                "\"Metadata\":[{\"Type\":0,\"Value\":\"Fan B\"},{\"Type\":1,\"Value\":\"NXP\"}]}");

            Phone.Tap("restore_button");
            // Restoring with no backup chosen only shows a message.
            Assert.Contains($"android:message TextView \"{AppResources.Lcp_NoSelectionMessage}\"", Phone.Show());
            Phone.Tap("android:button1");

            Phone.Tap("selected_radio_btn");
            Phone.Tap("restore_button");
            Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("android:message TextView \"The restore failed:")), Phone.Show());
            Assert.Contains("NXP", Phone.Show());
            lock (_app.Drive)
            {
                // The failed restore leaves parameter 122 at 400 and the LCP copy not running.
                Assert.Equal(400, _app.Drive.Parameters[122].Values[0]);
                Assert.False(_app.Drive.LcpCopyRunning);
            }
        }

        [Fact]
        public void AFileThatIsNoBackupIsNotImported()
        {
            // This JSON has no Setups, so the app rejects it and the restore list stays empty.
            Import("{\"Name\":\"x\"}");

            Assert.Contains($"android:message TextView \"{AppResources.Lcp_ImportInvalidMessage}\"", Phone.Show());
            Phone.Tap("android:button1");
            Assert.Contains("restore_list_view ListView items=0", Phone.Show());
        }

        [Fact]
        public void ABackupNeedsAName()
        {
            Phone.Select("bottom_navigation", 0);
            // Confirming without a name is refused, and no file is written.
            Phone.Tap("lcp_options_confirm_button");

            Assert.Contains($"android:message TextView \"{AppResources.Lcp_NoNameMessage}\"", Phone.Show());
            Assert.Empty(PhoneBackups());
            Phone.Tap("android:button1");
            Phone.Tap("lcp_options_cancel_button");
        }

        [Fact]
        public void ADeclinedDeleteKeepsTheBackup()
        {
            Import(Backup);
            var backups = PhoneBackups();
            Phone.Select("bottom_navigation", 4);
            Phone.Tap("selected_checkbox");
            // On tab 4 the checkbox marks the backup and restore_button asks for a delete, which
            // button2 then declines.
            Phone.Tap("restore_button");

            Phone.Tap("android:button2");

            Assert.Contains("sd_file_name TextView \"Fan B\"", Phone.Show());
            // NotEmpty proves that the import produced a file, so the equality check below means
            // something.
            Assert.NotEmpty(backups);
            Assert.Equal(backups, PhoneBackups());
        }

        /// <summary>Puts the text in the phone's download folder as a backup file and imports it.</summary>
        private static void Import(string text)
        {
            var download = Path.Combine(Device.ExternalStorageDirectory, "Download");
            Directory.CreateDirectory(download);
            // A GUID name keeps each imported file distinct.
            File.WriteAllText(Path.Combine(download, Guid.NewGuid().ToString("N") + ".wcp"), text);
            Phone.Select("bottom_navigation", 3);
            // An invalid file ends in a dialog, while a valid one enables the restore button.
            Assert.True(PhoneApp.WaitFor(() => AppHost.CurrentDialog != null || Screen.Find("restore_button").Enabled), Phone.Show());
        }

        private static string[] PhoneBackups()
        {
            try
            {
                // .Result wraps failures in an AggregateException, and an IOException inside it
                // counts as no backups.
                return SimpleIoc.Default.GetInstance<IFileService>().GetAllDirectoryFilesAsync().Result;
            }
            catch (AggregateException e) when (e.InnerException is IOException)
            {
                return new string[0];
            }
        }

        private static void RemovePhoneBackups()
        {
            foreach (var file in PhoneBackups())
            {
                // Each removal is waited for, so the next test starts with no backups.
                SimpleIoc.Default.GetInstance<IFileService>().RemoveFileAsync(file).Wait();
            }
        }
    }
}
