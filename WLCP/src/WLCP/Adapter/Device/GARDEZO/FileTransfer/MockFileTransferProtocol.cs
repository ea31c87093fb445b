/*
 * Implements IFileTransferProtocol without any device or network I/O. Every member ignores its
 * arguments and reports fixed values or Ok. Nothing is stored between calls, so results do not
 * depend on call order or on earlier writes and deletions.
 */
using System.Threading;
using System.Threading.Tasks;
using WLCP.Core.Connection;

namespace WLCP.Adapter.Device.GARDEZO.FileTransfer {
    public class MockFileTransferProtocol : IFileTransferProtocol {
        #region IFileTransferProtocol
        /// <inheritdoc cref="IFileTransferProtocol.MaxFileCount"/>
        public int MaxFileCount => 10;
        /// <inheritdoc cref="IFileTransferProtocol.MaxBackupCount"/>
        public int MaxBackupCount => MaxFileCount / 2;
        /// <inheritdoc cref="IFileTransferProtocol.HasSpace"/>
        public bool HasSpace => true;
        /// <inheritdoc cref="IFileTransferProtocol.Connect"/>
        public void Connect(string ip, int port = 5002, int timeout = 5000) {
            Task.Delay(500);
        }
        /// <inheritdoc cref="IFileTransferProtocol.GetStatus"/>
        public void GetStatus(out byte totalNumberOfFiles, out uint totalSizeUsed, out uint totalSizeAllocated) {
            Task.Delay(500);
            // These counts stay the same after WriteFile, DeleteFile or DeleteAll, since no file
            // list is kept.
            totalNumberOfFiles = 3;
            totalSizeUsed = 10;
            totalSizeAllocated = 10;
        }
        /// <inheritdoc cref="IFileTransferProtocol.ReadFile"/>
        public FileTransferStatusCode ReadFile(FileType type, byte number, CancellationToken token, out byte[] file) {
            Task.Delay(500);
            // The same ten bytes come back for any type and number, in a new array each call, so a
            // caller may change it freely.
            file = new byte[]{ 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A };
            return FileTransferStatusCode.Ok;
        }
        /// <inheritdoc cref="IFileTransferProtocol.WriteFile"/>
        public FileTransferStatusCode WriteFile(FileType type, byte number, byte[] data, CancellationToken token) {
            Task.Delay(1000);
            return FileTransferStatusCode.Ok;
        }
        /// <inheritdoc cref="IFileTransferProtocol.DeleteFile"/>
        public FileTransferStatusCode DeleteFile(FileType type, byte number) {
            Task.Delay(500);
            return FileTransferStatusCode.Ok;
        }
        /// <inheritdoc cref="IFileTransferProtocol.DeleteAll"/>
        public int DeleteAll() {
            Task.Delay(1000);
            // Returns 3 every time, matching the file count GetStatus reports.
            return 3;
        }
        /// <inheritdoc cref="IFileTransferProtocol.SetTimeout"/>
        public FileTransferStatusCode SetTimeout(uint timeout) {
            // Gives Ok for any timeout, including zero; the value is not kept.
            return FileTransferStatusCode.Ok;
        }
        /// <inheritdoc cref="IFileTransferProtocol.FindFreeIndexAsync"/>
        public Task<int> FindFreeIndexAsync() {
            // Index 0 in an already completed task, so awaiting it finishes at once.
            return Task.FromResult(0);
        }
        /// <inheritdoc cref="IFileTransferProtocol.GetFileCount"/>
        public int GetFileCount() {
            // Gives the capacity of 10; MaxBackupCount is 10 / 2 = 5.
            return MaxFileCount;
        }
        /// <inheritdoc cref="IFileTransferProtocol.Dispose"/>
        public void Dispose() {
            Task.Delay(500);
        }
        #endregion
    }
}
