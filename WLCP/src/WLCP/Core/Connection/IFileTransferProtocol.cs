/*
 * Describes file transfer with the LCP, where each file is identified by its FileType and a byte
 * number. Read, write, delete and timeout calls report their outcome as a FileTransferStatusCode,
 * and only read and write can be cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WLCP.Core.Connection
{
    /// <summary>
    /// File transfer with the LCP: status, read, write and delete of numbered files.
    /// </summary>
    public interface IFileTransferProtocol : IDisposable
    {
        int MaxFileCount { get; }

        int MaxBackupCount { get; }

        bool HasSpace { get; }

        void Connect(string ip, int port = 5002, int timeout = 5000);

        /// <summary>
        /// Reports the file count, used size and allocated size through out parameters.
        /// </summary>
        void GetStatus(out byte totalNumberOfFiles, out uint totalSizeUsed, out uint totalSizeAllocated);

        /// <summary>
        /// The file's bytes come back through the out parameter, alongside the returned status.
        /// </summary>
        FileTransferStatusCode ReadFile(FileType type, byte number, CancellationToken token, out byte[] file);

        FileTransferStatusCode WriteFile(FileType type, byte number, byte[] data, CancellationToken token);

        FileTransferStatusCode DeleteFile(FileType type, byte number);

        int DeleteAll();

        FileTransferStatusCode SetTimeout(uint timeout);

        Task<int> FindFreeIndexAsync();

        int GetFileCount();
    }
}
