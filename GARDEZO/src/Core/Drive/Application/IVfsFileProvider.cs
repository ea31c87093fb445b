/*
 * Declares looking up a file's raw bytes by its file name.
 */
namespace GARDEZO.Core.Drive.Application
{
  /// <!-- ver2.0 api -->
  public interface IVfsFileProvider
  {
    byte[] GetEntry(string fileName);
  }
}
