/*
 * Declares creating a database connection from the bytes of a database file.
 */
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Data
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IDbConnectionFactory
  {
    IDbConnection CreateMdbConnection(byte[] databaseFile);
  }
}
