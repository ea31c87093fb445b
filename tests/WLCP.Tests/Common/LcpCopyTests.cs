using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Device.Backup;
using WLCP.Core.Helpers;
using WLCP.Core.Serialization;
using Xunit;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// LCP copy on the demo drive through the app's wiring: backup to the phone, the list,
    /// restore, delete, export and import, and the rules they rest on.
    /// </summary>
    public class LcpCopyTests
    {
        private const string ExportedBackup =
            "{\"Setups\":[{\"Number\":2,\"Active\":false,\"Parameters\":[{\"Id\":\"1-20\",\"Cells\":[]}]}]," +
            "\"Metadata\":[{\"Type\":0,\"Value\":\"Fan B\"}]}";

        private readonly AppWiring _app = new AppWiring();

        private LCPBackupViewModel Backup => _app.Get<LCPBackupViewModel>();

        private LCPRestoreViewModel Restore => _app.Get<LCPRestoreViewModel>();

        private async Task ConnectAsync()
        {
            await _app.Get<DeviceConnectionViewModel>().ConnectDemoModeAsync();
        }

        private async Task ImportAsync(string text)
        {
            _app.PlatformFeatures.ImportAnswer = text;
            await Backup.ConfirmImportAsync(true, true);
        }

        [Fact]
        public async Task ABackupToThePhoneIsListedRestoredAndDeleted()
        {
            await ConnectAsync();
            await Backup.OnResume();
            Backup.BackupFilename = "Pump A";
            Backup.SaveToPhoneSelected = true;

            Assert.True(await Backup.ConfirmAsync());
            Assert.False(_app.Get<IContainer>().IsParameterSetupOrBackUpRunning);

            Assert.True(await Restore.MakePhoneFileItemsAsync());
            Assert.Equal(new[] { "Pump A" }, Restore.Files.Select(f => f.DisplayName));

            Restore.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Copy;
            Restore.ItemSelectedChanged(0, true, false);
            await Restore.ConfirmAsync();
            Assert.Contains(("Toast", null, AppResources.Lcp_RestoreDone), _app.Dialogs.Shown);
            Assert.DoesNotContain(_app.Dialogs.Shown, d => d.Kind == "Error");

            Restore.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Delete;
            Restore.ItemSelectedChanged(0, true, false);
            Assert.True(await Restore.ConfirmDeleteAsync());
            Assert.Empty(Restore.Files);
            Assert.False(await Restore.MakePhoneFileItemsAsync());
        }

        [Fact]
        public async Task TheBackupHoldsTheChosenSetupAndItsName()
        {
            await ConnectAsync();
            await Backup.OnResume();
            Backup.BackupFilename = "Pump A";

            Assert.True(await Backup.ConfirmAsync());

            var file = Directory.GetFiles(Path.Combine(_app.Files.Root, "MyDriveConnect")).Single();
            var backup = _app.Get<ISerializer>().Deserialize<ParameterBackup>(_app.Files.DecompressFile(File.ReadAllBytes(file)));
            Assert.Equal("Pump A", backup.Metadata.Single(m => m.Type == MetaDataType.name).Value);
            Assert.Equal(1, backup.Setups.Single().Number);
        }

        [Fact]
        public async Task ABackupNeedsANameAndAChosenSetup()
        {
            await ConnectAsync();
            await Backup.OnResume();
            Backup.BackupFilename = "  ";
            Assert.False(await Backup.ConfirmAsync());
            Assert.Equal(AppResources.Lcp_NoNameMessage, _app.Dialogs.Shown.Last().Message);

            Backup.BackupFilename = "Pump A";
            Backup.ItemSelectedChanged(0, false);
            Assert.False(await Backup.ConfirmAsync());
            Assert.Equal(AppResources.Lcp_NoOptionMessage, _app.Dialogs.Shown.Last().Message);
            Assert.False(await Restore.MakePhoneFileItemsAsync());
        }

        [Fact]
        public async Task OneBackupOptionIsChosenAtATime()
        {
            await Backup.OnResume();
            Backup.ItemSelectedChanged(5, true);

            Assert.Equal(new[] { false, false, false, false, false, true }, Backup.LcpBackupOptions.Select(o => o.Selected));
            Assert.Equal(AppResources.Lcp_OptionAllSetups, Backup.LcpBackupOptions[5].OptionName);
        }

        [Fact]
        public async Task CancellingABackupSavesNothing()
        {
            await ConnectAsync();
            await Backup.OnResume();
            Backup.BackupFilename = "Pump A";

            var running = Backup.ConfirmAsync();
            Assert.True(_app.Get<IContainer>().IsParameterSetupOrBackUpRunning);
            Backup.ResetCancellationToken();

            Assert.False(await running);
            Assert.False(_app.Get<IContainer>().IsParameterSetupOrBackUpRunning);
            Assert.False(await Restore.MakePhoneFileItemsAsync());
        }

        [Fact]
        public async Task CancellingARestoreStopsIt()
        {
            await ConnectAsync();
            await ImportAsync(ExportedBackup);
            await Restore.MakePhoneFileItemsAsync();
            Restore.ItemSelectedChanged(0, true, false);

            var running = Restore.ConfirmAsync();
            Assert.True(Restore.StopPollingParameters);
            Assert.True(_app.Get<IContainer>().IsParameterSetupOrBackUpRunning);
            Restore.ResetCancellationToken();
            await running;

            Assert.False(Restore.StopPollingParameters);
            Assert.False(_app.Get<IContainer>().IsParameterSetupOrBackUpRunning);
            Assert.Contains(("Toast", null, AppResources.Lcp_RestoreCancelled), _app.Dialogs.Shown);
        }

        [Fact]
        public async Task ARestoreNeedsAChosenBackup()
        {
            await ConnectAsync();
            await ImportAsync(ExportedBackup);
            await Restore.MakePhoneFileItemsAsync();

            await Restore.ConfirmAsync();

            Assert.Equal(("Error", AppResources.Lcp_NoSelectionMessage), (_app.Dialogs.Shown.Last().Kind, _app.Dialogs.Shown.Last().Message));
        }

        [Fact]
        public async Task AnExportedBackupIsImportedBackUnderItsName()
        {
            await ImportAsync(ExportedBackup);
            Assert.True(await Restore.MakePhoneFileItemsAsync());
            Assert.Equal("Fan B", Restore.Files.Single().DisplayName);

            Restore.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Export;
            Restore.ItemSelectedChanged(0, true, false);
            await Restore.ConfirmExportAsync(true);

            var shared = _app.PlatformFeatures.SentFiles.Single().Single();
            Assert.Equal("Fan B", shared.fileName);
            var exported = _app.Files.DecompressFile(File.ReadAllBytes(shared.filePath));
            await ImportAsync(exported);
            await Restore.MakePhoneFileItemsAsync();
            Assert.Equal(new[] { "Fan B", "Fan B" }, Restore.Files.Select(f => f.DisplayName));
        }

        [Fact]
        public async Task AFileThatIsNoBackupIsNotImported()
        {
            await ImportAsync("");
            Assert.Equal(AppResources.Lcp_ImportInvalidMessage, _app.Dialogs.Shown.Single().Message);

            await ImportAsync("{\"Name\":\"x\"}");
            await ImportAsync(null);

            Assert.Equal(2, _app.Dialogs.Shown.Count(d => d.Kind == "Error"));
            Assert.False(await Restore.MakePhoneFileItemsAsync());
        }

        [Fact]
        public async Task WithoutStoragePermissionNothingIsImportedOrExported()
        {
            _app.PlatformFeatures.ImportAnswer = ExportedBackup;
            await Backup.ConfirmImportAsync(true, false);
            Assert.False(await Restore.MakePhoneFileItemsAsync());

            await ImportAsync(ExportedBackup);
            await Restore.MakePhoneFileItemsAsync();
            Restore.SelectAll(true);
            await Restore.ConfirmExportAsync(false);

            Assert.Empty(_app.PlatformFeatures.SentFiles);
            Assert.Equal(2, _app.Dialogs.Shown.Count(d => d.Message == AppResources.Lcp_PermissionMessage));
        }

        [Fact]
        public async Task CopyChoosesOneBackupWhileDeleteAndExportChooseSeveral()
        {
            await ImportAsync(ExportedBackup);
            await ImportAsync(ExportedBackup);
            await Restore.MakePhoneFileItemsAsync();

            Restore.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Copy;
            Restore.ItemSelectedChanged(0, true, false);
            Restore.ItemSelectedChanged(1, true, false);
            Assert.Equal(new[] { false, true }, Restore.Files.Select(f => f.Selected));
            Assert.Equal(1, Restore.SelectedCount);

            Restore.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Delete;
            Restore.ItemSelectedChanged(0, true, false);
            Assert.Equal(2, Restore.SelectedCount);

            Restore.ItemSelectedChanged(0, false, true);
            Assert.Equal(0, Restore.SelectedCount);
            Restore.SelectAll(true);
            Assert.Equal(2, Restore.SelectedCount);
        }

        [Fact]
        public async Task ADeclinedDeleteKeepsTheBackups()
        {
            await ImportAsync(ExportedBackup);
            await Restore.MakePhoneFileItemsAsync();
            Restore.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Delete;
            Restore.SelectAll(true);
            _app.Dialogs.ConfirmAnswer = false;

            Assert.False(await Restore.ConfirmDeleteAsync());

            Assert.True(await Restore.MakePhoneFileItemsAsync());
        }
    }
}
