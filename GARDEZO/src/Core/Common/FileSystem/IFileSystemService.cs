/*
 * File and folder operations on a device path, each returning bool for success; GetFile and
 * GetDirList hand back their results through out parameters.
 */
#region USING DIRECTIVES

using System.Collections.Generic;

#endregion

namespace GARDEZO.Core.Common.FileSystem
{
    /// <summary>
    /// Receives a transferred byte count; SendFile and GetFile take it as an optional argument
    /// defaulting to null.
    /// </summary>
    public delegate void StatusUpdated(uint transferredBytes);

    public interface IFileSystemService
    {
        #region METHOD

        bool DeleteFile(string path);

        bool DeleteFolder(string path);

        bool MakeDirectory(string path);

        bool RemoveDirectory(string path);

        bool SendFile(string path, byte[] file, StatusUpdated status = null);

        bool GetFile(string path, out byte[] file, StatusUpdated status = null);

        bool GetDirList(string dirPath, out IList<IDirectoryEntry> list);
        
        #endregion
    }
}
