/*
 * Backs up one chosen parameter setup of the connected drive under a user-given name, to the phone
 * or to the drive's panel, and imports a picked backup file to either place. The option list is
 * built once in the constructor. OnResume clears the name and selects the first option, and
 * ItemSelectedChanged keeps at most one option selected. ConfirmAsync then reads that option
 * together with BackupFilename and SaveToDriveSelected. Backup and import both write through one
 * LCPBackupStorage instance, run their work inside RunThinkingAsync and report failures through
 * the dialog service, while a backup holds the container's IsParameterSetupOrBackUpRunning flag
 * true until it ends.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Connection;
using WLCP.Common.Source.Helpers.LCPCopyModels;
using WLCP.Common.Source.Helpers.LCPCopyModels.LCPCopyModels;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Core.Device.Backup;
using WLCP.Core.Files;
using WLCP.Core.Helpers;
using WLCP.Core.Logger;
using WLCP.Core.Platform_features;
using WLCP.Core.Serialization;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// LCP copy, backup side: backs up the chosen setup of the drive under a name, to the phone
    /// or to the drive's panel, and imports an exported backup file.
    /// </summary>
    public class LCPBackupViewModel : WlcpViewModelBase
    {
        private readonly IDeviceConnector _connector;
        private readonly IPlatformFeatures _platformFeatures;
        private readonly IWlcpDialogService _dialogService;
        private readonly IContainer _container;
        private readonly ILogger _logger;
        /// <summary>
        /// Shared by backup and import, and built from the same connector that is passed to the
        /// base class.
        /// </summary>
        private readonly LCPBackupStorage _storage;
        private string _backupFilename;
        private bool _saveToDriveSelected;
        /// <summary>
        /// SaveToPhoneSelected is bound but not read here: ConfirmAsync decides only by
        /// SaveToDriveSelected, so the phone is used whenever the drive flag is false, even if
        /// neither flag is set.
        /// </summary>
        private bool _saveToPhoneSelected;

        public LCPBackupViewModel(IDeviceConnector connector, IFileService fileService, ISerializer serializer,
            IFileTransferProtocolFactory fileTransferFactory, IPlatformFeatures platformFeatures, IWlcpDialogService dialogService,
            IStringProvider stringProvider, IContainer container, ILogger logger) : base(connector)
        {
            _connector = connector;
            _platformFeatures = platformFeatures;
            _dialogService = dialogService;
            _container = container;
            _logger = logger;
            StringProvider = stringProvider;
            _storage = new LCPBackupStorage(fileService, serializer, fileTransferFactory, connector);
            Title = AppResources.LCPCopyTitle;
            // Built before any dialog opens, with the active setup preselected; OnResume selects
            // index 0 again each time the dialog opens.
            LcpBackupOptions = CreateOptions();
        }

        public IStringProvider StringProvider { get; }

        public string CancelLabel => AppResources.Lcp_CancelLabel;

        public string DeleteLabel => AppResources.Lcp_DeleteLabel;

        public string ExportLabel => AppResources.Lcp_ExportLabel;

        public string LcpRestoreTitle => AppResources.Lcp_RestoreTitle;

        public string SelectAllLabel => AppResources.Lcp_SelectAllLabel;

        public string LCPCopySelectedText => AppResources.Lcp_SelectedText;

        public string LcpCopyPhoneTitle => AppResources.Lcp_PhoneTitle;

        public string LcpCopyDriveTitle => AppResources.Lcp_DriveTitle;

        public string LCPCopySpinnerHeader => AppResources.Lcp_SpinnerHeader;

        public string LCPCopyFilenameHeader => AppResources.Lcp_FilenameHeader;

        public string LCPCopyFileName => AppResources.Lcp_FilenameHint;

        public string ExportHeaderTitlePhone => AppResources.Lcp_ExportHeaderPhone;

        public string ExportHeaderTitleDrive => AppResources.Lcp_ExportHeaderDrive;

        /// <summary>
        /// True while the backup dialog is open.
        /// </summary>
        public bool DialogCreated { get; set; }

        /// <summary>
        /// What can be backed up: the active setup, each of the four, or all; one at a time.
        /// </summary>
        public ObservableCollection<ILCPBackupOptions> LcpBackupOptions { get; }

        public string BackupFilename
        {
            get => _backupFilename;
            set => Set(ref _backupFilename, value);
        }

        public bool SaveToDriveSelected
        {
            get => _saveToDriveSelected;
            set => Set(ref _saveToDriveSelected, value);
        }

        public bool SaveToPhoneSelected
        {
            get => _saveToPhoneSelected;
            set => Set(ref _saveToPhoneSelected, value);
        }

        /// <summary>
        /// The backup dialog opens: empty name, the active setup chosen.
        /// </summary>
        public Task OnResume()
        {
            DialogCreated = true;
            BackupFilename = string.Empty;
            // Index 0 is the active-setup option from CreateOptions, and this call also clears any
            // choice left from the previous opening.
            ItemSelectedChanged(0, true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Checking an option chooses it alone; unchecking leaves none chosen.
        /// </summary>
        public void ItemSelectedChanged(int position, bool isChecked)
        {
            // Positions outside the list are ignored, for example 6 in a list of six options,
            // which leaves the current choice unchanged.
            if (position < 0 || position >= LcpBackupOptions.Count)
            {
                return;
            }

            // Clearing every option first keeps at most one selected. The cast holds because
            // CreateOptions adds only LCPBackupOption instances.
            foreach (LCPBackupOption option in LcpBackupOptions)
            {
                option.Selected = false;
            }

            ((LCPBackupOption)LcpBackupOptions[position]).Selected = isChecked;
            // Raised for the collection as a whole so that anything bound to it reads the items'
            // Selected state again.
            RaisePropertyChanged(nameof(LcpBackupOptions));
        }

        /// <summary>
        /// Cancels a running backup.
        /// </summary>
        public void ResetCancellationToken()
        {
            CancelPendingWork();
        }

        /// <summary>
        /// Backs up the chosen setup under BackupFilename, to the drive's panel when
        /// SaveToDriveSelected, else to the phone. True when the backup was saved.
        /// </summary>
        public async Task<bool> ConfirmAsync()
        {
            // Trimmed so that a name of only spaces counts as empty: " Pump A " is saved as "Pump
            // A", and "   " gets the no-name error.
            var name = BackupFilename?.Trim();
            if (string.IsNullOrEmpty(name))
            {
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, AppResources.Lcp_NoNameMessage, AppResources.General_Ok);
                return false;
            }

            // This case is reached after an uncheck in ItemSelectedChanged, which leaves no option
            // selected.
            var option = LcpBackupOptions.OfType<LCPBackupOption>().FirstOrDefault(o => o.Selected);
            if (option == null)
            {
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, AppResources.Lcp_NoOptionMessage, AppResources.General_Ok);
                return false;
            }

            // Read once so the closure below works with one device reference. Without a device the
            // method returns false and shows no message.
            var device = Device;
            if (device == null)
            {
                return false;
            }

            // Taken before the work starts, so every step of this backup checks the same token.
            var token = CancellationToken;
            var saved = false;
            // Cleared in finally on every path, including cancellation and errors.
            _container.IsParameterSetupOrBackUpRunning = true;
            try
            {
                await RunThinkingAsync(async () =>
                {
                    // Metadata is built first but attached only when a backup comes back.
                    var metadata = await device.CreateBackupMetadataAsync(name);
                    var backup = await device.CreateParameterBackupAsync(option.Setup, token);
                    // A null backup or a cancellation leaves saved false, so no toast appears and
                    // the caller gets false.
                    if (backup == null || token.IsCancellationRequested)
                    {
                        return;
                    }

                    backup.Metadata = metadata;
                    if (SaveToDriveSelected)
                    {
                        await _storage.SaveToDriveAsync(backup, token);
                    }
                    else
                    {
                        await _storage.SaveToPhoneAsync(backup);
                    }

                    // Set last, so an exception thrown by either save keeps it false.
                    saved = true;
                });
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                // Unlike a cancellation, which the catch above swallows without a message, any
                // other failure is logged and shown with its message formatted into the failure
                // text, and the method returns false.
                _logger?.Error("LCP backup failed", e);
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, string.Format(AppResources.Lcp_BackupFailedMessage, e.Message), AppResources.General_Ok);
            }
            finally
            {
                _container.IsParameterSetupOrBackUpRunning = false;
            }

            if (saved)
            {
                // The toast appears only after finally has already cleared the running flag.
                _dialogService.ShowToastMessage(AppResources.Lcp_BackupDone);
            }

            return saved;
        }

        /// <summary>
        /// Lets the user pick an exported backup file (.wcp) and stores it on the phone or, when
        /// isPhoneSelected is false, on the drive's panel.
        /// </summary>
        public async Task ConfirmImportAsync(bool isPhoneSelected, bool permissionGranted)
        {
            // Without the permission no file is picked and only an error appears.
            if (!permissionGranted)
            {
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, AppResources.Lcp_PermissionMessage, AppResources.General_Ok);
                return;
            }

            // isPhoneSelected is passed on to the picker; a null result ends the import without a
            // message.
            var text = await _platformFeatures.ImportFilesAsync(isPhoneSelected);
            if (text == null)
            {
                return;
            }

            // Text that Parse cannot turn into a backup gives null and the invalid-file error.
            var backup = _storage.Parse(text);
            if (backup == null)
            {
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, AppResources.Lcp_ImportInvalidMessage, AppResources.General_Ok);
                return;
            }

            // A backup without a name entry gets one, and its metadata list is created first when
            // null, so the stored backup carries a name entry.
            if (LCPBackupStorage.GetName(backup.Metadata) == null)
            {
                backup.Metadata = backup.Metadata ?? new System.Collections.Generic.List<MetaData>();
                backup.Metadata.Add(new MetaData { Type = MetaDataType.name, Value = AppResources.Lcp_ImportedName });
            }

            try
            {
                await RunThinkingAsync(async () =>
                {
                    if (isPhoneSelected)
                    {
                        await _storage.SaveToPhoneAsync(backup);
                    }
                    else
                    {
                        // Reads CancellationToken when the save runs rather than capturing it
                        // earlier. Import does not set the container's running flag.
                        await _storage.SaveToDriveAsync(backup, CancellationToken);
                    }
                });
                // Reached only when the save finished without an exception.
                _dialogService.ShowToastMessage(AppResources.Lcp_ImportDone);
            }
            catch (Exception e)
            {
                // A cancellation is not caught separately here, so it is also logged and shown as
                // a failure.
                _logger?.Error("LCP import failed", e);
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, string.Format(AppResources.Lcp_BackupFailedMessage, e.Message), AppResources.General_Ok);
            }
        }

        private static ObservableCollection<ILCPBackupOptions> CreateOptions()
        {
            // Order matters: index 0 is the active setup that OnResume selects, then Setup1
            // through Setup4, and All last.
            var options = new ObservableCollection<ILCPBackupOptions>
            {
                new LCPBackupOption(AppResources.Lcp_OptionActiveSetup, ParameterSetup.Active) { Selected = true }
            };
            // Walks the enum values from Setup1 to Setup4 inclusive, and each label is formatted
            // with the setup's integer value.
            for (var setup = ParameterSetup.Setup1; setup <= ParameterSetup.Setup4; setup++)
            {
                options.Add(new LCPBackupOption(string.Format(AppResources.Lcp_OptionSetup, (int)setup), setup));
            }

            options.Add(new LCPBackupOption(AppResources.Lcp_OptionAllSetups, ParameterSetup.All));
            return options;
        }
    }
}
