/*
 * Wraps a parsed file header as a directory entry; name and size are read from the header each
 * time, and the attribute is always Read.
 */
using GARDEZO.Core.Common.FileSystem;
using System;
using GARDEZO.Core.Transport.FC.FileSystem;

namespace GARDEZO.Device.VLT.FC.Drive.FileSystem
{
    internal class VLTFCDirectoryEntry : IDirectoryEntry
    {
        private readonly IFileHeader _fileHeader;

        public VLTFCDirectoryEntry(IFileHeader fileHeader)
        {
            _fileHeader = fileHeader;
        }

        /// <inheritdoc/>
        public string Name => _fileHeader.Name;

        /// <inheritdoc/>
        public UInt32 Size => _fileHeader.Size;

        /// <inheritdoc/>
        public DirectoryEntryAttribute Attribute => DirectoryEntryAttribute.Read;
    }
}
