/*
 * Declares a compressed archive that has a comment and whose entries are read, added, removed or
 * listed by their path inside the archive.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.IO.Compression
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IArchive
  {
    /// <!-- ver2.0 api -->
    string ArchiveComment { get; }

    IArchiveEntry GetEntry(string pathInArchive);
    bool AddEntry(IArchiveEntry entry);
    bool AddEntry(string pathInArchive, byte[] entryContent);
    void RemoveEntry(string pathInArchive);

    IList<string> GetEntryList();
  }
}
