/*
 * Describes one drive file by number, type, 32-bit size and a name with its length.
 */
namespace GARDEZO.Core.Transport.DDCP.Files;

public interface IFileDescription
{
    byte FileNumber { get; }
    FileType FileType { get; }
    uint FileSize { get; }
    byte FileNameLength { get; }
    string FileName { get; }
}
