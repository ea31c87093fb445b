using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Variable;

namespace GARDEZO.Core.Drive.Cache
{
    /// <summary>
    /// A permanent cache that serves as both the cached variable service and the cached data table service.
    /// </summary>
    public interface IPermanentServiceCache : IPermanentCache, ICachedVariableValueService, ICachedDataTableService
    {
    }
}
