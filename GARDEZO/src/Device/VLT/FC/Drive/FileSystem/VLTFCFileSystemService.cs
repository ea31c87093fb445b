using System;
using System.Collections.Generic;

using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.FC.FileSystem;
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.FC.FileSystem;

namespace GARDEZO.Device.VLT.FC.Drive.FileSystem
{
    /// <inheritdoc/>
    public class VLTFCFileSystemService : IFileSystemService
    {
        /// <summary>
        /// The underlying service for FC (file) transfer.
        /// </summary>
        private readonly IFcFileSystemService _fcFileTransferService;

        private readonly ILogger _logger;

        /// <summary>
        /// File system instance used for getting the file list.
        /// </summary>
        private ushort _fileListIdentifier;
        /// <summary>
        /// Cached by GetDirList; GetFile uses the index in this list as the file identifier, so it
        /// must match the last directory read.
        /// </summary>
        private IList<IFileHeader> _fileHeaders;

        public VLTFCFileSystemService(IFcFileSystemService fcFileTransferService, ILogger logger)
        {
            _fcFileTransferService = fcFileTransferService;
            _logger = logger;
        }

        /// <inheritdoc/>
        public bool DeleteFile(string path)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        public bool DeleteFolder(string path)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        public bool MakeDirectory(string path)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        public bool RemoveDirectory(string path)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        public bool SendFile(string path, byte[] file, StatusUpdated status = null)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        public bool GetFile(string path, out byte[] file, StatusUpdated status = null)
        {
            //Read the dir content first if not already read
            if (_fileHeaders == null)
            {
                // The directory is read only once; later calls reuse the cached headers even if
                // the drive contents changed.
                if (!GetDirList(".", out _))
                {
                    file = null;
                    return false;
                }
            }

            for (int i = 0; i < _fileHeaders.Count; i++)
            {
                var name = _fileHeaders[i].Name;

                // Exact, case-sensitive name match against the header name.
                if (!name.Equals(path)) continue;

                // A transfer whose length differs from the header size is treated as failure, and
                // the search carries on with later entries.
                if (_fcFileTransferService.RequestFileTransfer((ushort)i, out var data, status) &&
                    data.Length == _fileHeaders[i].Size)
                {
                    file = data;
                    return true;
                }
            }

            file = null;
            return false;
        }

        /// <inheritdoc/>
        public bool GetDirList(string dirPath, out IList<IDirectoryEntry> list)
        {
            // The directory listing is fetched as a file with identifier _fileListIdentifier,
            // which is never assigned here and so stays 0.
            var ret = _fcFileTransferService.RequestFileTransfer(this._fileListIdentifier, out var directoryData, null);

            // The cache is reset before the result is checked; a failed listing clears it so
            // GetFile reads the directory again.
            _fileHeaders = new List<IFileHeader>();
            list = new List<IDirectoryEntry>();

            if (!ret)
            {
                _fileHeaders = null;
                return false;
            }

            //FC Transport service does not know the number of headers in the packet so calc headers here

            int dataPos = 0; //Length (data size) in bytes
            // Headers are packed back to back; each header gives its own length, which moves to
            // the next one.
            while (dataPos < directoryData.Length)
            {
                var fileHeader = new FCFileHeader(directoryData, dataPos);
                _fileHeaders.Add(fileHeader);
                list.Add(new VLTFCDirectoryEntry(fileHeader));

                dataPos += fileHeader.Length;
            }

            return true;
        }
    }
}
