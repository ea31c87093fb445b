/*
 * Declares MD5 hashing over a byte range given by an offset and a count.
 */
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Security.Cryptography
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IMD5
  {
    byte[] ComputeHash(byte[] buffer, int offset, int count);
  }
}
