/*
 * Lists the backups stored either on the phone or on the drive's panel and acts on the selected
 * ones. It can restore one into the drive, delete several after the user confirms, or export
 * several as shared files. MakeFileItemsAsync fills Files from one source and records that source
 * in _isDriveList, which every later read, delete and export consults, so each action works on the
 * list loaded last. Selection is held on the items themselves: ItemSelectedChanged and SelectAll
 * change it, and UpdateSelection recounts SelectedCount. A restore holds StopPollingParameters and
 * the container's running flag true until it ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Connection;
using WLCP.Common.Source.Helpers.LCPCopyModels;
using WLCP.Common.Source.Helpers.LCPCopyModels.LCPRestoreModel;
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
    /// LCP copy, list side: the backups on the phone or on the drive's panel; restores the chosen
    /// one into the drive (Copy), deletes or exports the chosen ones.
    /// </summary>
    public class LCPRestoreViewModel : WlcpViewModelBase
    {
        /// <summary>
        /// What the LCP copy screen does with the list.
        /// </summary>
        public enum RestoreMode
        {
            Copy,
            /// <summary>
            /// Default is another name for Copy, not a separate value. ItemSelectedChanged treats
            /// Copy, Backup and Import alike as single-choice modes.
            /// </summary>
            Default = Copy,
            Backup,
            Export,
            Import,
            Delete
        }

        private readonly IFileService _fileService;
        private readonly ISerializer _serializer;
        private readonly IPlatformFeatures _platformFeatures;
        private readonly IWlcpDialogService _dialogService;
        private readonly IContainer _container;
        private readonly ILogger _logger;
        /// <summary>
        /// Built from the same connector that is passed to the base class. All listing, reading and
        /// deleting of backups goes through it.
        /// </summary>
        private readonly LCPBackupStorage _storage;
        private RestoreMode _copyRestoreMode = RestoreMode.Copy;
        private int _selectedCount;
        private bool _stopPollingParameters;
        /// <summary>
        /// True when Files was last listed from the drive. It is set even when that listing failed
        /// and left Files empty.
        /// </summary>
        private bool _isDriveList;

        public LCPRestoreViewModel(IDeviceConnector connector, IFileService fileService, ISerializer serializer,
            IFileTransferProtocolFactory fileTransferFactory, IPlatformFeatures platformFeatures, IWlcpDialogService dialogService,
            IContainer container, ILogger logger) : base(connector)
        {
            _fileService = fileService;
            _serializer = serializer;
            _platformFeatures = platformFeatures;
            _dialogService = dialogService;
            _container = container;
            _logger = logger;
            _storage = new LCPBackupStorage(fileService, serializer, fileTransferFactory, connector);
            Title = AppResources.LCPCopyTitle;
        }

        public string LCPDeletePhoneViewHeader => AppResources.Lcp_DeleteHeaderPhone;

        public string LCPDeleteDriveViewHeader => AppResources.Lcp_DeleteHeaderDrive;

        public RestoreMode CopyRestoreMode
        {
            get => _copyRestoreMode;
            set => Set(ref _copyRestoreMode, value);
        }

        /// <summary>
        /// The listed backups (of the phone or of the drive, whichever was listed last).
        /// </summary>
        public ObservableCollection<ILCPRestoreItem> Files { get; } = new ObservableCollection<ILCPRestoreItem>();

        public int SelectedCount
        {
            get => _selectedCount;
            private set => Set(ref _selectedCount, value);
        }

        /// <summary>
        /// True while a restore runs (the drive is not polled meanwhile).
        /// </summary>
        public bool StopPollingParameters
        {
            get => _stopPollingParameters;
            private set => Set(ref _stopPollingParameters, value);
        }

        /// <summary>
        /// Lists the backups on the phone; false when there are none.
        /// </summary>
        public Task<bool> MakePhoneFileItemsAsync()
        {
            return MakeFileItemsAsync(false);
        }

        /// <summary>
        /// Lists the backups on the drive's panel; false when there are none.
        /// </summary>
        public Task<bool> MakeDriveFileItemsAsync()
        {
            return MakeFileItemsAsync(true);
        }

        /// <summary>
        /// Selects (or deselects) the item; in Copy mode one item at a time. reset deselects all.
        /// </summary>
        public void ItemSelectedChanged(int position, bool selected, bool reset)
        {
            // && binds before ||, so the list is cleared on reset or in any mode other than Delete
            // and Export. For example, selecting items 1 then 3 keeps both selected in Delete
            // mode, while in Copy mode only 3 stays selected.
            if (reset || CopyRestoreMode != RestoreMode.Delete && CopyRestoreMode != RestoreMode.Export)
            {
                foreach (LCPRestoreItem item in Files)
                {
                    item.Selected = false;
                }
            }

            // After a reset nothing is selected. Positions outside Files are ignored, but in
            // single-choice modes the clearing above has already happened.
            if (!reset && position >= 0 && position < Files.Count)
            {
                ((LCPRestoreItem)Files[position]).Selected = selected;
            }

            UpdateSelection();
        }

        public void SelectAll(bool select)
        {
            // Ignores the mode, so several items can end up selected even in Copy mode, where
            // ConfirmAsync uses only the first.
            foreach (LCPRestoreItem item in Files)
            {
                item.Selected = select;
            }

            UpdateSelection();
        }

        /// <summary>
        /// Cancels a running restore.
        /// </summary>
        public void ResetCancellationToken()
        {
            CancelPendingWork();
        }

        /// <summary>
        /// Restores the chosen backup into the drive: its setup into the same setup, or all
        /// setups into all.
        /// </summary>
        public async Task ConfirmAsync()
        {
            // Only the first selected item in list order is restored.
            var item = SelectedItems.FirstOrDefault();
            var device = Device;
            if (item == null || device == null)
            {
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, AppResources.Lcp_NoSelectionMessage, AppResources.General_Ok);
                return;
            }

            // Captured once; it is checked again after the work to tell a finished restore from a
            // cancelled one.
            var token = CancellationToken;
            // Both flags are cleared in finally whatever the outcome.
            StopPollingParameters = true;
            _container.IsParameterSetupOrBackUpRunning = true;
            try
            {
                IList<ParameterReference> failed = null;
                await RunThinkingAsync(async () =>
                {
                    // Thrown as NotSupportedException so that its catch below shows this message
                    // as it is, without logging.
                    if (!await device.IsLcpRestoreSupported())
                    {
                        throw new NotSupportedException(AppResources.Lcp_RestoreNotSupportedMessage);
                    }

                    // The source follows the last listing. The drive read gets the token and the
                    // phone read does not.
                    var backup = _isDriveList ? await _storage.ReadFromDriveAsync(item, token) : await _storage.ReadFromPhoneAsync(item);
                    if (backup == null)
                    {
                        // InvalidDataException has no catch of its own, so it is logged and shown
                        // through the general restore-failed text.
                        throw new InvalidDataException(AppResources.Lcp_ImportInvalidMessage);
                    }

                    var setup = GetSetup(backup);
                    // The same setup is passed as source and target, so a backup of one setup goes
                    // back into that setup.
                    failed = await device.RestoreParameterBackupAsync(backup, setup, setup, token);
                });

                // A null result and a cancelled token both count as cancelled, even when the
                // restore call returned.
                if (failed == null || token.IsCancellationRequested)
                {
                    _dialogService.ShowToastMessage(AppResources.Lcp_RestoreCancelled);
                }
                else if (failed.Count > 0)
                {
                    // The ids of the parameters that were not restored are joined for the message;
                    // ids 7 and 12, for example, give "7, 12".
                    var names = string.Join(", ", failed.Select(p => p.Id));
                    await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, string.Format(AppResources.Lcp_RestorePartlyMessage, names), AppResources.General_Ok);
                }
                else
                {
                    _dialogService.ShowToastMessage(AppResources.Lcp_RestoreDone);
                }
            }
            catch (OperationCanceledException)
            {
                _dialogService.ShowToastMessage(AppResources.Lcp_RestoreCancelled);
            }
            catch (NotSupportedException e)
            {
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, e.Message, AppResources.General_Ok);
            }
            catch (Exception e)
            {
                _logger?.Error("LCP restore failed", e);
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, string.Format(AppResources.Lcp_RestoreFailedMessage, e.Message), AppResources.General_Ok);
            }
            finally
            {
                _container.IsParameterSetupOrBackUpRunning = false;
                StopPollingParameters = false;
            }
        }

        /// <summary>
        /// Deletes the chosen backups once the user confirms; true when they were deleted.
        /// </summary>
        public async Task<bool> ConfirmDeleteAsync()
        {
            // Copied to a list so the count in the question and the loop below use the same items.
            var items = SelectedItems.ToList();
            if (items.Count == 0)
            {
                return false;
            }

            // A false result means the user chose cancel, and the method returns before anything
            // is deleted.
            if (!await _dialogService.ShowDeviceModeChangeConfirmationDialogAsync(AppResources.Lcp_ErrorTitle,
                    string.Format(AppResources.Lcp_DeleteQuestion, items.Count), AppResources.General_Cancel, AppResources.Lcp_DeleteLabel))
            {
                return false;
            }

            try
            {
                await RunThinkingAsync(async () =>
                {
                    // Items are deleted one by one from the source of the last listing. A failure
                    // stops the loop, and items deleted before it stay deleted.
                    foreach (var item in items)
                    {
                        if (_isDriveList)
                        {
                            await _storage.DeleteFromDriveAsync(item);
                        }
                        else
                        {
                            await _storage.DeleteFromPhoneAsync(item);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                _logger?.Error("Deleting LCP backups failed", e);
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, e.Message, AppResources.General_Ok);
                // The list is reloaded after a failure too, so it shows the backups that remain.
                await MakeFileItemsAsync(_isDriveList);
                return false;
            }

            // Reloading also recounts the selection over the new items.
            await MakeFileItemsAsync(_isDriveList);
            return true;
        }

        /// <summary>
        /// Shares the chosen backups as files (IPlatformFeatures.SendFilesAsync); backups on the
        /// drive are copied to the phone's temporary folder first.
        /// </summary>
        public async Task ConfirmExportAsync(bool permissionGranted)
        {
            if (!permissionGranted)
            {
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, AppResources.Lcp_PermissionMessage, AppResources.General_Ok);
                return;
            }

            var items = SelectedItems.ToList();
            if (items.Count == 0)
            {
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, AppResources.Lcp_NoSelectionMessage, AppResources.General_Ok);
                return;
            }

            try
            {
                // Pairs of display name and file path in selection order, handed over together
                // once all of them are ready.
                var paths = new List<(string fileName, string filePath)>();
                await RunThinkingAsync(async () =>
                {
                    foreach (var item in items)
                    {
                        // Phone backups are shared directly from their stored file.
                        var path = item.FilePath;
                        if (_isDriveList)
                        {
                            // Drive backups are read, serialized, compressed and written to the
                            // temporary folder. A backup that reads as null is written as
                            // compressed empty text.
                            var backup = await _storage.ReadFromDriveAsync(item, CancellationToken);
                            var data = _fileService.CompressFile(backup == null ? string.Empty : _serializer.Serialize(backup));
                            // The path passed in ends in the prefix "lcp_backup_"; the path
                            // returned by the write is what gets shared.
                            path = await _fileService.WriteFileToPathAsync(Path.Combine(await _fileService.GetTempFileDirectoryPathAsync(), "lcp_backup_"), data);
                        }

                        paths.Add((item.DisplayName, path));
                    }
                });
                // Sharing starts only after every item is prepared, so any failure before this
                // point skips sharing entirely.
                await _platformFeatures.SendFilesAsync(paths);
            }
            catch (Exception e)
            {
                _logger?.Error("Exporting LCP backups failed", e);
                await _dialogService.ShowErrorAsync(AppResources.Lcp_ErrorTitle, e.Message, AppResources.General_Ok);
            }
        }

        /// <summary>
        /// Removes the files that exports left on the phone.
        /// </summary>
        public Task DeleteTempFilesFromLocalStorage()
        {
            try
            {
                // Any error here only produces a warning, so the returned task always completes
                // normally.
                _platformFeatures.DeleteTemporaryBackupFiles();
            }
            catch (Exception e)
            {
                _logger?.Warning("Deleting temporary backup files failed", e);
            }

            return Task.CompletedTask;
        }

        private IEnumerable<LCPRestoreItem> SelectedItems => Files.OfType<LCPRestoreItem>().Where(i => i.Selected);

        /// <summary>
        /// A backup of four setups restores all of them; one of a single setup restores that
        /// setup.
        /// </summary>
        private static ParameterSetup GetSetup(ParameterBackup backup)
        {
            // Exactly four setups mean all. Any other count restores the first setup's number cast
            // to ParameterSetup: a backup with one setup numbered 2 gives (ParameterSetup)2, and a
            // backup of two setups restores only the first.
            return backup.Setups.Count == 4 ? ParameterSetup.All : (ParameterSetup)backup.Setups[0].Number;
        }

        private async Task<bool> MakeFileItemsAsync(bool fromDrive)
        {
            // Starts empty, so a failed listing leaves Files empty and the method returns false.
            IList<LCPRestoreItem> items = new List<LCPRestoreItem>();
            try
            {
                await RunThinkingAsync(async () =>
                {
                    items = fromDrive ? await _storage.ListDriveAsync(CancellationToken) : await _storage.ListPhoneAsync();
                });
            }
            catch (Exception e)
            {
                _logger?.Error("Listing LCP backups failed", e);
            }

            // Recorded only after the listing, so actions started while it runs still use the
            // previous source.
            _isDriveList = fromDrive;
            // Files has no setter, so the same instance is cleared and refilled.
            Files.Clear();
            foreach (var item in items)
            {
                Files.Add(item);
            }

            RaisePropertyChanged(nameof(Files));
            UpdateSelection();
            // False both when the source holds no backups and when the listing failed.
            return Files.Count > 0;
        }

        private void UpdateSelection()
        {
            // Every change of selection passes through here, which keeps SelectedCount in step
            // with the items.
            SelectedCount = SelectedItems.Count();
            RaisePropertyChanged(nameof(Files));
        }
    }
}
