/*
 * Wraps the drive's cached data table service, forwarding table reads and cache-clearing calls
 * unchanged.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Common.Reference;
using DataTableService = GARDEZO.Core.DataTable.ICachedDataTableService;

namespace GARDEZO.API.V0
{
    public class DataTables : MappableBase<DataTableService>
    {
        public DataTables(DataTableService original) : base(original)
        { }

        public void ClearCache() => OriginalObject.ClearCache();
        public void ClearDynamicTablesFromCache() => OriginalObject.ClearDynamicTablesFromCache();
        public void RemoveTableFromCache(IMtReference reference) => OriginalObject.RemoveTableFromCache(reference);

        /// <summary>
        /// GetCachedTable and GetTable both take an IMtReference and return whatever the wrapped
        /// service gives; this class keeps no cache itself.
        /// </summary>
        public IDataTable GetCachedTable(IMtReference reference) => OriginalObject.GetCachedTable(reference);
        public IDataTable GetTable(IMtReference reference) => OriginalObject.GetTable(reference);
    }
}
