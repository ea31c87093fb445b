/*
 * Common file header: file type, three reserved bytes and a 32-bit size.
 */
namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface IGenericFileHeader
{
    FileType Type { get; }
    byte Reserved1 { get; }
    byte Reserved2 { get; }
    byte Reserved3 { get; }
    uint Size { get; }
}
