/*
 * Remote file system access. OpenFile returns a handle that ReadFile, WriteFile and CloseFile
 * take, so files are opened before reading or writing and closed afterwards. Each read or write
 * moves at most 65535 bytes, since the length is a ushort, at a 32-bit offset. The name-based
 * calls, such as delete, rename, copy, directory and attribute operations, need no handle. Every
 * call returns success as a bool along with a status byte.
 */
namespace GARDEZO.Core.Transport.HMI.Object;

public interface IFileSystemObject
{
    bool OpenFile(FileOpenMode mode, string fileName, out byte handle, out byte status);
    bool CloseFile(byte handle, out byte status);
    bool ReadFile(byte handle, ushort length, uint offset, out byte[] data, out byte status);
    bool WriteFile(byte handle, ushort length, uint offset, byte[] data, out byte status);
    bool DeleteFile(string fileName, out byte status);
    bool Rename(string oldName, string newName, out byte status);
    bool CopyFile(string source, string destination, out byte status);
    bool DirList(ushort entry, string directory, out string listing, out byte status);
    bool SetFileAttributes(ushort attributes, string name, out byte status);
    bool GetFileAttributes(string name, out byte[] attributes, out byte status);
    bool Login(LoginMode mode, string value, out byte[] attributes, out byte status);
    bool Mkdir(string name, out byte status);
    bool Rmdir(string name, out byte status);
}
