/*
 * Declares one archive entry: its path inside the archive and its byte content.
 */
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.IO.Compression
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IArchiveEntry
  {
    string PathInArchive { get; }
    byte[] Content { get; }
  }
}
