/*
 * Declares opening file streams by path, mode and access; FileMode and FileAccess here are
 * separate COM-visible enums, declared in this namespace so they take precedence over System.IO,
 * and their numbers match the System.IO enums of the same names.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.IO
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  // ReSharper disable once InconsistentNaming
  public interface IFileFactory
  {
    Stream Open(string filePath, FileMode fileMode, FileAccess fileAccess);
    Stream Open(string filePath, FileMode fileMode);
  }

  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public enum FileMode
  {
    CreateNew = 1,
    Create    = 2,
    Open      = 3,
    OpenOrCreate = 4,
    Truncate  = 5,
    Append    = 6
  }

  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public enum FileAccess
  {
    Read      = 1,
    Write     = 2,
    ReadWrite = 3
  }
}
