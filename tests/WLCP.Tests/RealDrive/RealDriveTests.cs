using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using Xunit;
using VltDevice = WLCP.Adapter.Device.GARDEZO.VLT.Device;

namespace WLCP.Tests.RealDrive
{
    /// <summary>
    /// The app's real-drive mode through the VLT adapter, against the stand-in drive: one test per
    /// job, through the app's own wiring.
    /// </summary>
    [Collection(RealDriveCollection.Name)]
    public class RealDriveTests : RealDriveStandIn
    {
        [Fact]
        public async Task ConnectReachesTheDriveAtTheSetAddressAndOpensTheStatusPage()
        {
            await ConnectAsync();

            var device = Assert.IsType<VltDevice>(App.Connector.ConnectedDevice);
            Assert.Equal(Address, App.Connector.Address);
            Assert.Equal("012345G123", device.SerialNumber);
            Assert.True(App.Wifi.IsConnected);
            Assert.Empty(App.Dialogs.Shown);
        }

        [Fact]
        public async Task StatusShowsTheReadingsOfTheDrivesDisplayLines()
        {
            lock (Drive)
            {
                Drive.Mode = global::Drive.Stub.Ddcp.VltDrive.ControlMode.Hand;
                Drive.LocalReference = 25000;
            }

            await ConnectAsync();
            var device = App.Connector.ConnectedDevice;
            var status = App.Get<StatusViewModel>();
            await status.ResumeAsync();
            // Once the drive's poll has made a full refresh, the next one it tells is shown.
            await Eventually(() => device.ActiveSetup != null);
            var told = new TaskCompletionSource<bool>();
            device.StatusParameterValuesChanged += (s, values) => told.TrySetResult(true);
            await told.Task.WaitAsync(Timeout);

            Assert.Equal("FC302", status.DeviceName);
            Assert.Equal(new[] { "16-17", "16-14", "16-10", "16-13", "15-02" }, device.StatusParameters.Select(p => p.Identifier));
            Assert.Equal(device.StatusParameters.Select(p => p.Name), status.Parameters.Select(p => p.Name));
            Assert.Equal(new[] { "750 RPM", "12.5 A", "5.5 kW", "25 Hz", "1234 kWh" }, status.Parameters.Select(p => p.Value));
            Assert.Equal(device.StatusMessage, status.StatusMessage);
            Assert.Equal("1", status.ActiveSetup);
            Assert.Equal(status.ModeHandsOn, status.Mode);
        }

        [Fact]
        public async Task AParameterEditIsWrittenToTheDriveAndReadBack()
        {
            await ConnectAsync();
            var parameter = await App.Connector.ConnectedDevice.FindParameterAsync("1-22", CancellationToken.None);
            var page = App.Get<ParameterEditNumericViewModel>();
            await page.ResumeAsync(parameter);
            Assert.Equal("400", page.CurrentValueShown);

            page.CurrentValueShown = "230";
            page.SelectValueCommand.Execute(null);
            await Eventually(() => App.Navigation.BackCount == 1);

            Assert.Equal(230, Drive.Parameters[122].Values[0]);
            await page.ResumeAsync(parameter);
            Assert.Equal("230", page.CurrentValueShown);
        }

        [Fact]
        public async Task ActiveAlarmsAndTheAlarmLogAreShownAndResetClearsTheTrip()
        {
            // The drive has tripped on an earth fault, the newest entry of its alarm log; the
            // mains phase loss warning stays on.
            lock (Drive)
            {
                Drive.Trips.Clear();
                Drive.Trips.Add(14);
            }

            await ConnectAsync();
            var status = App.Get<StatusViewModel>();
            await status.ResumeAsync();
            await Eventually(() => status.IsAlarmActive && status.IsWarningActive);

            var active = App.Get<ActiveAlarmsViewModel>();
            await active.ResumeAsync();
            Assert.Equal(new[] { ("14", true), ("4", false) }, active.ActiveAlarms.Select(a => (a.Identifier, a.IsAlarm)));
            var log = App.Get<AlarmLogViewModel>();
            await log.ResumeAsync();
            Assert.Equal(new[] { ("14", true), ("13", false) }, log.SortedList.Select(a => (a.Identifier, a.IsActive)));

            active.ResetAlarmsCommand.Execute(null);
            await Eventually(() => active.ActiveAlarms.Count == 1 && !active.IsThinking);

            Assert.Empty(Drive.Trips);
            Assert.Equal("4", active.ActiveAlarms.Single().Identifier);
            await Eventually(() => !status.IsAlarmActive);
            Assert.True(status.IsWarningActive);
        }

        [Fact]
        public async Task AnLcpBackupToTheDrivesPanelIsListedAndRestored()
        {
            await ConnectAsync();
            var backup = App.Get<LCPBackupViewModel>();
            await backup.OnResume();
            backup.BackupFilename = "Pump A";
            backup.SaveToDriveSelected = true;

            Assert.True(await backup.ConfirmAsync());
            lock (Panel.Files)
            {
                Assert.Equal(new[] { ((byte)FileType.LcpBackupMetadata, (byte)0), ((byte)FileType.LcpBackup, (byte)0) },
                    Panel.Files.Keys.OrderBy(k => k.Type).Select(k => (k.Type, k.Number)));
            }

            // Changed on the drive since the backup, one of them a password-protected parameter.
            lock (Drive)
            {
                Drive.Parameters[122].Values[0] = 230;
                Drive.Parameters[120].Values[0] = 1100;
            }

            var restore = App.Get<LCPRestoreViewModel>();
            Assert.True(await restore.MakeDriveFileItemsAsync());
            Assert.Equal("Pump A", restore.Files.Single().DisplayName);
            restore.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Copy;
            restore.ItemSelectedChanged(0, true, false);
            await restore.ConfirmAsync();

            Assert.Contains(("Toast", null, AppResources.Lcp_RestoreDone), App.Dialogs.Shown);
            Assert.Equal(400, Drive.Parameters[122].Values[0]);
            Assert.Equal(750, Drive.Parameters[120].Values[0]);
            Assert.False(Drive.LcpCopyRunning);
            Assert.False(Drive.PasswordEntered);
        }

        [Fact]
        public async Task TheWizardIsWalkedToItsEndAndStopped()
        {
            await ConnectAsync();
            var wizard = App.Get<WizardViewModel>();
            Assert.True(await wizard.StartWizardAsync());
            await wizard.GetWizardPageDescriptionAsync();
            Assert.Equal(ScreenType.ConfirmationTry, wizard.ScreenType);

            for (var page = 1; App.Navigation.BackCount == 0; page++)
            {
                Assert.True(page < 10, "The wizard did not end.");
                if (wizard.ScreenType == ScreenType.SplitView)
                {
                    wizard.CurrentValueFirst = "230";
                }

                await NextWizardPageAsync(wizard);
            }

            await wizard.StopWizardAsync();
            Assert.Equal(230, Drive.Parameters[122].Values[0]);
            Assert.False(Drive.WizardRunning);
            Assert.DoesNotContain(App.Dialogs.Shown, d => d.Kind == "Error");
        }
    }
}
