/*
 * Base for file-system blocks, exposing the binary form that is sent or received.
 */
namespace GARDEZO.Core.Transport.FC.FileSystem;

public interface IFileSystemBlock
{
    byte[] BinaryData { get; }
}
