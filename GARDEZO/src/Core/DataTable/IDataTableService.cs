/*
 * Returns a data table for a module-table reference.
 */
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Platform.Data.DataTable;

namespace GARDEZO.Core.DataTable
{
  public interface IDataTableService
  {
    #region METHODS

    IDataTable GetTable(IMtReference index);

    #endregion
  }
}
