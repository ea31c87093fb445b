/*
 * Cached table service that exposes its cache, keyed by module-table-language reference rather
 * than the module-table reference GetTable uses.
 */
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Platform.Data.DataTable;

namespace GARDEZO.Core.DataTable
{
  public interface IExposedCachedDataTableService : ICachedDataTableService
  {
    #region PROPERTIES

    IDataCache<IMtlReference, IDataTable> Cache { get; }

    #endregion
  }
}
