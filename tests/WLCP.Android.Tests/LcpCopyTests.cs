using System.IO;
using System.Linq;
using Android.Content;
using Android.Host;
using GARDEZO.Core.Transport.DDCP;
using Android.Widget;
using WLCP.Android.UI;
using Xunit;
using static WLCP.Android.Tests.UserSteps;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// LCP copy on the stand-in drive: backups to the phone and to the drive, restored into the
    /// drive; a phone backup exported, deleted and imported again.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class LcpCopyTests
    {
        private readonly PhoneApp _app;

        public LcpCopyTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void RestoreRightAfterABackupToThePhoneWritesItIntoTheDrive()
        {
            _app.ConnectStandInDrive();
            SetMotorVoltage(400);
            OpenLcpCopy(0);
            BackUp("Pump A");
            // Changing the value after the backup means the drive holds 400 again only if the
            // restore writes it.
            SetMotorVoltage(230);

            // Choosing the backup by its radio button marks it for restore.
            Choose("Pump A", Resource.Id.selected_radio_btn);
            Phone.Tap("restore_button");

            Assert.True(PhoneApp.WaitFor(() => MotorVoltage == 400), Phone.Show());
            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void ARestoreEndsWhenTheDriveKeepsRefusingTheSetupLink()
        {
            _app.ConnectStandInDrive();
            lock (_app.Drive)
            {
                // The backed-up setup is linked to setup 1 (0-13), and the drive refuses the link (0-12).
                _app.Drive.Parameters[13].Values[0] = 2;
                _app.Drive.Parameters[12].Access = ParameterAccess.AtReadOnly;
            }

            // Try/finally resets both parameters even when a step fails, because later tests use
            // the same drive.
            try
            {
                OpenLcpCopy(0);
                BackUp("Mixer D");
                WaitForScreen("toast: Backup saved");
                Choose("Mixer D", Resource.Id.selected_radio_btn);
                Phone.Tap("restore_button");
                // Waiting for the restored toast is the actual check: the restore has to end even
                // though the drive keeps refusing the link.
                WaitForScreen("toast: Backup restored");
            }
            finally
            {
                lock (_app.Drive)
                {
                    _app.Drive.Parameters[13].Values[0] = 0;
                    _app.Drive.Parameters[12].Access = ParameterAccess.AtReadwrite;
                }
            }

            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void ABackupToTheDriveIsRestoredFromTheDrive()
        {
            _app.ConnectStandInDrive();
            SetMotorVoltage(400);
            // Storage 1 keeps the backup on the drive instead of the phone.
            OpenLcpCopy(1);
            BackUp("Fan B");
            SetMotorVoltage(230);

            Choose("Fan B", Resource.Id.selected_radio_btn);
            Phone.Tap("restore_button");

            Assert.True(PhoneApp.WaitFor(() => MotorVoltage == 400), Phone.Show());
            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void APhoneBackupIsExportedDeletedAndImportedAgain()
        {
            _app.ConnectStandInDrive();
            OpenLcpCopy(0);
            BackUp("Conveyor C");
            // The count of external intents before sharing lets the test detect the new share by
            // the count growing.
            var shares = Device.ExternalIntents.Count;

            Phone.Select("bottom_navigation", 2);
            Choose("Conveyor C", Resource.Id.selected_checkbox);
            Phone.Tap("restore_button");
            Assert.True(PhoneApp.WaitFor(() => Device.ExternalIntents.Count > shares), Phone.Show());
            // The file is shared from the app's own storage by a content URI, which the chosen app may read.
            var shared = (Intent)Device.ExternalIntents.Last().GetParcelableExtra(Intent.ExtraIntent);
            Assert.True(shared.Flags.HasFlag(ActivityFlags.GrantReadUriPermission));
            var uri = new System.Uri(Assert.Single(shared.GetParcelableArrayListExtra(Intent.ExtraStream)).ToString());
            Assert.Equal("content", uri.Scheme);
            // The user keeps the shared backup file in the phone's Download folder.
            var download = Path.Combine(Device.ExternalStorageDirectory, "Download");
            Directory.CreateDirectory(download);
            // The URI's path is unescaped and its leading slash trimmed, which makes it relative
            // to the app's data directory; %20, for example, becomes a space. Overwriting avoids a
            // failure when Download already holds the file.
            File.Copy(Path.Combine(Device.DataDirectory, System.Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/'))), Path.Combine(download, "Conveyor C.wcp"), true);

            Phone.Select("bottom_navigation", 4);
            Choose("Conveyor C", Resource.Id.selected_checkbox);
            Phone.Tap("restore_button");
            // Confirms the delete dialog. The wait below passes once the backup's name has left
            // the list.
            Phone.Tap("android:button1");
            Assert.True(PhoneApp.WaitFor(() => !Screen.Print().Contains("\"Conveyor C\"")), Phone.Show());

            // The tab showing Download's files lists the copied backup, which proves it can be
            // imported.
            Phone.Select("bottom_navigation", 3);
            WaitForScreen("sd_file_name TextView \"Conveyor C\"");
            Assert.Null(Phone.Crash);
        }

        private int MotorVoltage
        {
            get
            {
                lock (_app.Drive)
                {
                    return _app.Drive.Parameters[122].Values[0];
                }
            }
        }

        private void SetMotorVoltage(int volts)
        {
            lock (_app.Drive)
            {
                _app.Drive.Parameters[122].Values[0] = volts;
            }
        }

        /// <summary>Side menu → LCP copy → Phone (0) or Drive (1); waits until the backups are listed.</summary>
        private static void OpenLcpCopy(int storage)
        {
            OpenSideMenuRows("side_menu_lcp_copy_toggle");
            Phone.Select("sideMenuListView", storage);
            // The screen counts as loaded once the LCP copy activity is on top and its loading
            // layout is gone.
            Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is LCPCopyActivity && !Screen.Print().Contains("loading_layout")), Phone.Show());
        }

        /// <summary>Bottom bar Back up → name → Confirm; waits for the backup in the list.</summary>
        private static void BackUp(string name)
        {
            Phone.Select("bottom_navigation", 0);
            Phone.Type("lcp_backup_file_name", name);
            Phone.Tap("lcp_options_confirm_button");
            WaitForScreen($"sd_file_name TextView \"{name}\"");
        }

        /// <summary>Taps the radio button or check box of the listed backup with the name.</summary>
        private static void Choose(string name, int button)
        {
            // Views are touched only on the UI thread. ListView.ChildCount counts only the rows
            // laid out, so First throws if the named backup is not among them.
            MainThread.Invoke(() =>
            {
                var list = (ListView)Screen.Find("restore_list_view");
                var row = Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt)
                    .First(r => r.FindViewById<TextView>(Resource.Id.sd_file_name).Text == name);
                row.FindViewById<CompoundButton>(button).PerformClick();
            });
            // Gives the app time to handle the click before the next step.
            Phone.Wait(100);
        }
    }
}
