/*
 * Reads, writes and removes the app's files by path, lists directories and metadata files, and
 * clears temporary files. The compress and decompress pair runs synchronously on in-memory data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WLCP.Core.Files
{
    /// <summary>
    /// Files of the app on the phone: backups, metadata and temporary files.
    /// </summary>
    public interface IFileService
    {
        Task<string> GetFileDirectoryPathAsync();

        Task<string> GetTempFileDirectoryPathAsync();

        Task<byte[]> ReadFileAsync(string path);

        Task WriteFileAsync(string path, byte[] dataBytes);

        /// <summary>
        /// Unlike WriteFileAsync, returns a string to the caller.
        /// </summary>
        Task<string> WriteFileToPathAsync(string path, byte[] dataBytes);

        Task RemoveFileAsync(string path);

        Task CreateDirectoryAsync();

        Task ClearTempFilesAsync();

        Task<string[]> GetSubdirectoriesAsync(string directoryPath);

        Task<string[]> GetAllDirectoryFilesAsync();

        Task<IList<string>> GetMetadataFilesAsync();

        string GetFileNameFromPath(string path);

        /// <summary>
        /// Takes text and returns bytes; DecompressFile goes the other way.
        /// </summary>
        byte[] CompressFile(string data);

        string DecompressFile(byte[] data);
    }
}
