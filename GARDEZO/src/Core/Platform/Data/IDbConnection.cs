/*
 * Declares a disposable database connection that returns data tables either by table name with
 * optional ordering or from a query.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using GARDEZO.Core.Platform.Data.DataTable;

namespace GARDEZO.Core.Platform.Data
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IDbConnection : IDisposable
  {
    IDataTable GetDataTable(string tableName, string orderBy = null);
    IDataTable RunQuery(string query);
  }
}
