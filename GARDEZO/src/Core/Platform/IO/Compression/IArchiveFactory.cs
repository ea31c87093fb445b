/*
 * Declares creating, opening and saving archives: open from a stream, a file path or an existing
 * entry, each with an optional password; save to a file path or to a returned MemoryStream, again
 * with an optional password.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.IO.Compression
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IArchiveFactory
  {
    IArchive CreateArchive();
    IArchive OpenArchive(Stream stream);
    IArchive OpenArchive(Stream stream, string password);
    IArchive OpenArchive(string path);
    IArchive OpenArchive(string path, string password);
    IArchive OpenArchive(IArchiveEntry entry);
    IArchive OpenArchive(IArchiveEntry entry, string password);

    void SaveArchive(string path, IArchive archive);
    void SaveArchive(string path, string password, IArchive archive);
    MemoryStream SaveArchive(IArchive archive);
    MemoryStream SaveArchive(IArchive archive, string password);
  }
}
