/*
 * Declares an archive that can also yield a database connection, built through a connection
 * factory the caller supplies.
 */
using System.Runtime.InteropServices;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Core.Platform.Data
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IDbArchive : IArchive
  {
    IDbConnection GetDbConnection(string currentId, IDbConnectionFactory dbFactory);
  }

}
