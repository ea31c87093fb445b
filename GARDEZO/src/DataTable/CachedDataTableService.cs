/*
 * Puts a cache keyed by module, table and language in front of an IDataTableService. Each lookup
 * builds a key with language 0. For text tables it tries the system language first and then the
 * device language, and only on a miss does it fetch from the service, which stores the result
 * under the device language. RemoveTableFromCache follows the same key order and evicts the first
 * match. RefreshCachedTable is that eviction followed by a fresh lookup.
 */
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Info;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Platform.Data.DataTable;

namespace GARDEZO.DataTable
{
    public class CachedDataTableService : IExposedCachedDataTableService
    {
        #region Fields

        private readonly IDataCache<IMtlReference, IDataTable> _cache;
        private readonly IDataTableService _dataTableService;
        private readonly IDeviceLanguageNumberProvider _languageNumberProvider;
        private readonly ILogger _logger;

        #endregion //Fields

        #region Properties

        public IDataCache<IMtlReference, IDataTable> Cache => _cache;

        #endregion //Properties
      
        #region Constructors

        public CachedDataTableService(IDataCacheFactory dataCacheFactory, IDataTableService dataTableService, IDeviceLanguageNumberProvider languageNumberProvider, ILogger logger)
        {
            _cache = dataCacheFactory.CreateMtlCache<IDataTable>();
            _dataTableService = dataTableService;
            _languageNumberProvider = languageNumberProvider;
            _logger = logger;
        }

        #endregion //Constructors

        #region ICachedDataTableService implementation

        public void ClearCache()
        {
            _cache.ClearValuesFromCache();
        }

        public void RemoveTableFromCache(IMtReference index)
        {
            // Non-text tables keep language 0 in the key.
            var mtl = new DeviceReference(index.Module, index.Table, 0);
            if (ParsingRules.IsTextTable(mtl.Table))
            {
                mtl.Language = _languageNumberProvider.GetSystemLanguage();
            }
            // Only the first match is removed. With system language 1 and device language 2, and
            // both entries cached, only the language-1 entry goes.
            if (_cache.GetValueFromCache(mtl) != null)
            {
                _cache.ClearValueFromCache(mtl);
                return;
            }
            if (ParsingRules.IsTextTable(mtl.Table))
            {
                mtl.Language = _languageNumberProvider.GetDeviceLanguage();
            }
            if (_cache.GetValueFromCache(mtl) != null)
            {
                _cache.ClearValueFromCache(mtl);
            }
        }
       
        public IDataTable GetCachedTable(IMtReference index)
        {
            // A null index returns null here; the other methods do not check for null.
            if (index == null) return null;
            var mtl = new DeviceReference(index.Module, index.Table, 0);
            if (ParsingRules.IsTextTable(mtl.Table))
            {
                mtl.Language = _languageNumberProvider.GetSystemLanguage();
            }

            var item = _cache.GetValueFromCache(mtl);
            if (item != null)
            {
                return item;
            }
            if (ParsingRules.IsTextTable(mtl.Table))
            {
                mtl.Language = _languageNumberProvider.GetDeviceLanguage();
            }
            item = _cache.GetValueFromCache(mtl);
            if (item != null)
            {
                return item; 
            }
            // GetTable recomputes the language itself, so a fetched text table is cached under the
            // device language even when the system language differs.
            item = GetTable(mtl);
            return item;
        }

        /// <summary>
        /// If a table was cached under both languages, this can return the leftover device-language
        /// entry without fetching again.
        /// </summary>
        public IDataTable RefreshCachedTable(IMtReference index)
        {
            RemoveTableFromCache(index);
            return GetCachedTable(index);
        }
       
        /// <summary>
        /// Locks the cache object itself, then evicts every entry whose module lies in 172–299.
        /// </summary>
        public void ClearDynamicTablesFromCache()
        {
            lock (_cache)
            {
                foreach (var item in _cache.GetKeyValuePairs())
                {
                    if (ParsingRules.IsDynamicTable(item.Key))
                    {
                        // The key is rebuilt from module and table alone, so for a text table the
                        // entry evicted follows the system-then-device order rather than this
                        // item's own language.
                        RemoveTableFromCache(item.Key);
                    }
                }
            }
        }

        #endregion

        #region IDataTableService implementation

        public IDataTable GetTable(IMtReference index)
        {
            // A null result is not cached, so a table the service lacks is requested again on
            // every lookup.
            var result = _dataTableService.GetTable(index);
            short language = 0;
            if (ParsingRules.IsTextTable(index.Table))
            {
                language = _languageNumberProvider.GetDeviceLanguage();  
            }

            if (result != null)
            {
                _cache.AddValueToCache(new DeviceReference(index.Module, index.Table, language), result);
            }
            return result;
        }

        #endregion  //IDataTableService implementation
    }
}
