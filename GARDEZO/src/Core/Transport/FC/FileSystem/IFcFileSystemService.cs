/*
 * Fetches a whole file by identifier; it returns success as a bool, the bytes through an out
 * parameter, and takes an optional progress callback.
 */
using GARDEZO.Core.Common.FileSystem;

namespace GARDEZO.Core.Transport.FC.FileSystem;

public interface IFcFileSystemService
{
    bool RequestFileTransfer(ushort fileIdentifier, out byte[] fileData, StatusUpdated status = null);
}
