/*
 * Saves, lists, reads and deletes parameter backups in two places: as files on the phone through
 * IFileService, and as numbered file pairs on the connected drive through a file-transfer
 * protocol. Backups are turned into text by ISerializer and compressed by IFileService. Parse is
 * the one step that turns text back into a backup, and it rejects empty backups. Each drive
 * operation runs inside WithDriveAsync, which opens a protocol for the connector's address and
 * disposes the factory afterwards; Check turns status codes into exceptions. A phone item carries
 * its path with Number -1, and a drive item carries its number with a null FilePath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Connection;
using WLCP.Common.Source.Helpers.LCPCopyModels.LCPRestoreModel;
using WLCP.Core.Connection;
using WLCP.Core.Device.Backup;
using WLCP.Core.Files;
using WLCP.Core.Serialization;

namespace WLCP.Common.Source.Helpers.LCPCopyModels
{
    /// <summary>
    /// Where LCP backups are kept. On the phone: one file per backup (IFileService; its name
    /// starts with "metadata" so GetMetadataFilesAsync lists it), holding the whole backup as
    /// compressed JSON. On the drive's panel (LCP file transfer): under one free number, the
    /// metadata as JSON (LcpBackupMetadata) and the backup as compressed JSON (LcpBackup).
    /// </summary>
    public class LCPBackupStorage
    {
        /// <summary>
        /// Prefix of phone file names. For example, a backup named "Pump 1" is written as
        /// "metadata_Pump_1_".
        /// </summary>
        private const string FilePrefix = "metadata_";

        private readonly IFileService _fileService;
        private readonly ISerializer _serializer;
        private readonly IFileTransferProtocolFactory _fileTransferFactory;
        private readonly IDeviceConnector _connector;

        public LCPBackupStorage(IFileService fileService, ISerializer serializer, IFileTransferProtocolFactory fileTransferFactory, IDeviceConnector connector)
        {
            _fileService = fileService;
            _serializer = serializer;
            _fileTransferFactory = fileTransferFactory;
            _connector = connector;
        }

        /// <summary>
        /// The backup's name from its metadata, or null.
        /// </summary>
        public static string GetName(IList<MetaData> metadata)
        {
            // Takes the first metadata entry of type name. A null list, or a list with no such
            // entry, gives null.
            return metadata?.FirstOrDefault(m => m.Type == MetaDataType.name)?.Value;
        }

        /// <summary>
        /// Reads a backup from its text (as exported); null when the text is no backup.
        /// </summary>
        public ParameterBackup Parse(string text)
        {
            // Any deserializer exception gives null, so callers treat unreadable text the same as
            // text that holds no backup.
            try
            {
                var backup = _serializer.Deserialize<ParameterBackup>(text);
                // A backup with a null or empty Setups list counts as no backup.
                return backup?.Setups == null || backup.Setups.Count == 0 ? null : backup;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task SaveToPhoneAsync(ParameterBackup backup)
        {
            // The directory is created before each write or listing, so the first use on a phone
            // works.
            await _fileService.CreateDirectoryAsync();
            // Each character that is not a letter or digit becomes '_'. An unnamed backup gives
            // "metadata__", and two names that clean to the same text give the same file name.
            var name = new string((GetName(backup.Metadata) ?? string.Empty).Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
            await _fileService.WriteFileAsync(FilePrefix + name + "_", _fileService.CompressFile(_serializer.Serialize(backup)));
        }

        public async Task<IList<LCPRestoreItem>> ListPhoneAsync()
        {
            await _fileService.CreateDirectoryAsync();
            var items = new List<LCPRestoreItem>();
            // Ordinal sorting keeps the order the same across calls, and the numbers given to
            // unnamed backups follow that order.
            foreach (var path in (await _fileService.GetMetadataFilesAsync()).OrderBy(p => p, StringComparer.Ordinal))
            {
                // The listing returns paths, but reading takes only the file name. A file that
                // does not parse is still listed, under the default name.
                var backup = Parse(_fileService.DecompressFile(await _fileService.ReadFileAsync(_fileService.GetFileNameFromPath(path))));
                // An unnamed item is numbered by its place in the list. For example, the third
                // item gets 3.
                var name = GetName(backup?.Metadata) ?? string.Format(AppResources.Lcp_UnnamedBackup, items.Count + 1);
                items.Add(new LCPRestoreItem(name, path, -1));
            }

            return items;
        }

        public async Task<ParameterBackup> ReadFromPhoneAsync(LCPRestoreItem item)
        {
            // Returns null when the file holds no backup, as Parse decides.
            return Parse(_fileService.DecompressFile(await _fileService.ReadFileAsync(_fileService.GetFileNameFromPath(item.FilePath))));
        }

        public Task DeleteFromPhoneAsync(LCPRestoreItem item)
        {
            // Removal uses the full path, while reads use only the file name.
            return _fileService.RemoveFileAsync(item.FilePath);
        }

        public Task SaveToDriveAsync(ParameterBackup backup, CancellationToken token)
        {
            return WithDriveAsync(async protocol =>
            {
                // When there is no space, or the free number is negative or not below
                // MaxBackupCount, an IOException is thrown before anything is written.
                var number = await protocol.FindFreeIndexAsync();
                if (!protocol.HasSpace || number < 0 || number >= protocol.MaxBackupCount)
                {
                    throw new IOException(AppResources.Lcp_NoSpaceMessage);
                }

                // The metadata is written first, as uncompressed UTF-8 JSON, so ListDriveAsync can
                // read names without loading whole backups. If this write fails, Check throws and
                // the backup file is not written.
                Check(protocol.WriteFile(FileType.LcpBackupMetadata, (byte)number, Encoding.UTF8.GetBytes(_serializer.Serialize(backup.Metadata)), token));
                Check(protocol.WriteFile(FileType.LcpBackup, (byte)number, _fileService.CompressFile(_serializer.Serialize(backup)), token));
                return true;
            });
        }

        /// <summary>
        /// Lists the numbers whose metadata can be read, until the file count of the panel
        /// (two files per backup) is reached.
        /// </summary>
        public Task<IList<LCPRestoreItem>> ListDriveAsync(CancellationToken token)
        {
            return WithDriveAsync<IList<LCPRestoreItem>>(protocol =>
            {
                var items = new List<LCPRestoreItem>();
                var fileCount = protocol.GetFileCount();
                // The loop stops after MaxBackupCount numbers, or once the found items account for
                // all files. For example, a file count of 6 stops it after 3 items.
                for (var number = 0; number < protocol.MaxBackupCount && items.Count * 2 < fileCount; number++)
                {
                    if (protocol.ReadFile(FileType.LcpBackupMetadata, (byte)number, token, out var data) != FileTransferStatusCode.Ok || data == null)
                    {
                        continue;
                    }

                    IList<MetaData> metadata = null;
                    try
                    {
                        // Unreadable metadata leaves null, and the item is still listed under the
                        // default name number + 1, so number 0 shows 1.
                        metadata = _serializer.Deserialize<List<MetaData>>(Encoding.UTF8.GetString(data));
                    }
                    catch (Exception)
                    {
                    }

                    // A drive item has no path and keeps its number for reading and deleting.
                    items.Add(new LCPRestoreItem(GetName(metadata) ?? string.Format(AppResources.Lcp_UnnamedBackup, number + 1), null, number));
                }

                return Task.FromResult<IList<LCPRestoreItem>>(items);
            });
        }

        public Task<ParameterBackup> ReadFromDriveAsync(LCPRestoreItem item, CancellationToken token)
        {
            return WithDriveAsync(protocol =>
            {
                // Check throws on any status other than Ok before the data is used; a cancelled
                // transfer throws OperationCanceledException.
                Check(protocol.ReadFile(FileType.LcpBackup, (byte)item.Number, token, out var data));
                return Task.FromResult(Parse(_fileService.DecompressFile(data)));
            });
        }

        public Task DeleteFromDriveAsync(LCPRestoreItem item)
        {
            return WithDriveAsync(protocol =>
            {
                // The backup is deleted before its metadata. If the first delete fails, Check
                // throws, the metadata stays and the item is still listed.
                Check(protocol.DeleteFile(FileType.LcpBackup, (byte)item.Number));
                Check(protocol.DeleteFile(FileType.LcpBackupMetadata, (byte)item.Number));
                return Task.FromResult(true);
            });
        }

        /// <summary>
        /// Runs the work on a protocol made for the connected drive's address. The finally block
        /// disposes the factory even when the work throws or is cancelled.
        /// </summary>
        private async Task<T> WithDriveAsync<T>(Func<IFileTransferProtocol, Task<T>> work)
        {
            try
            {
                var protocol = await _fileTransferFactory.CreateAsync(_connector.Address);
                return await work(protocol);
            }
            finally
            {
                await _fileTransferFactory.DisposeAsync();
            }
        }

        /// <summary>
        /// A cancelled status becomes OperationCanceledException, and any other status except Ok
        /// becomes an IOException carrying the status name.
        /// </summary>
        private static void Check(FileTransferStatusCode status)
        {
            if (status == FileTransferStatusCode.OperationCancelled)
            {
                throw new OperationCanceledException();
            }

            if (status != FileTransferStatusCode.Ok)
            {
                throw new IOException(status.ToString());
            }
        }
    }
}
