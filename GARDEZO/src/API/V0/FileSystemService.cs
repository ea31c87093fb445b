/*
 * Performs file and directory operations on a drive's file system by forwarding each call to
 * IFileSystemService and returning its success flag.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Common.FileSystem;
using System.Collections.Generic;

namespace GARDEZO.API.V0
{
    public class FileSystemService : MappableBase<IFileSystemService>
    {
        public FileSystemService(IFileSystemService original) : base(original)
        { }

        public bool DeleteFile(string path) => OriginalObject.DeleteFile(path);
        public bool DeleteFolder(string path) => OriginalObject.DeleteFolder(path);
        public bool MakeDirectory(string path) => OriginalObject.MakeDirectory(path);
        public bool RemoveDirectory(string path) => OriginalObject.RemoveDirectory(path);

        public bool SendFile(string path, byte[] file, StatusUpdated status = null)
            => OriginalObject.SendFile(path, file, status);

        /// <summary>
        /// The byte array and the directory list are filled through out parameters by the wrapped
        /// service; the StatusUpdated callback is optional and passed on as null when omitted.
        /// </summary>
        public bool GetFile(string path, out byte[] file, StatusUpdated status = null)
            => OriginalObject.GetFile(path, out file, status);

        public bool GetDirList(string dirPath, out IList<IDirectoryEntry> list)
            => OriginalObject.GetDirList(dirPath, out list);
    }
}
