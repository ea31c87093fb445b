/*
 * Header of a transferred file: length, type, version, size and name.
 */
namespace GARDEZO.Core.Transport.FC.FileSystem;

public interface IFileHeader
{
    byte Length { get; }
    ushort FileType { get; }
    ushort Version { get; }
    uint Size { get; }
    string Name { get; }
}
