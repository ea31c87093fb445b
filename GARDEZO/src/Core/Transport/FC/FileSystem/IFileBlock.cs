/*
 * One received file data block, with its number within the burst and its byte length.
 */
namespace GARDEZO.Core.Transport.FC.FileSystem;

public interface IFileBlock : IFileSystemBlock
{
    bool Ok { get; }
    byte TelegramByteLength { get; }
    byte TelegramNumber { get; }
    byte[] FileData { get; }
}
