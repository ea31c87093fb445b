/*
 * Data table service with a cache: clear all tables, drop the dynamic tables, remove one table by
 * module-table reference, or get a cached table.
 */
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Platform.Data.DataTable;

namespace GARDEZO.Core.DataTable
{
  public interface ICachedDataTableService : IDataTableService
  {
    #region METHODS

    void ClearCache();
    void ClearDynamicTablesFromCache();
    void RemoveTableFromCache(IMtReference index);
    IDataTable GetCachedTable(IMtReference index);

    #endregion
  }
}
