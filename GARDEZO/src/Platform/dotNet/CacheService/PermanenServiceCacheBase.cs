/*
 * Base for a permanent service cache that forwards every variable-value and data-table call to two
 * injected services and adds no storage of its own. Subclasses supply SaveChanges and Restore and
 * may use the protected Logger. Both wrapped interfaces declare ClearCache, so each is implemented
 * explicitly, and a caller must cast to ICachedVariableValueService or ICachedDataTableService to
 * clear the matching store.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Cache;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable;

namespace GARDEZO.Platform.dotNet.CacheService
{
    public abstract class PermanenServiceCacheBase : IPermanentServiceCache
    {
        /// <summary>
        /// Private, with private setters, so subclasses reach the wrapped services only through the
        /// forwarding methods.
        /// </summary>
        private ICachedVariableValueService CachedVariableValueService { get; set; }
        private ICachedDataTableService CachedDataTableService { get; set; }
        protected ILogger Logger { get; private set; }

        /// <summary>
        /// Nothing is checked here; a null service surfaces as a NullReferenceException on the
        /// first call forwarded to it.
        /// </summary>
        protected PermanenServiceCacheBase(ICachedVariableValueService cachedVariableValueService,
                                           ICachedDataTableService cachedDataTableService,
                                           ILogger logger)
        {
            CachedVariableValueService = cachedVariableValueService;
            CachedDataTableService = cachedDataTableService;
            Logger = logger;
        }
        #region ICachedVariableService
        /// <summary>
        /// Left to subclasses; this base neither saves nor restores anything.
        /// </summary>
        public abstract void SaveChanges();
        public abstract void Restore();

        /// <summary>
        /// Explicit because the data-table interface has a ClearCache with the same signature. This
        /// one clears only the variable-value service.
        /// </summary>
        void ICachedVariableValueService.ClearCache()
        {
            CachedVariableValueService.ClearCache();
        }
        #endregion
        #region ICachedDataTableService
        /// <summary>
        /// Reached only through an ICachedDataTableService reference, and forwards to the
        /// data-table service alone.
        /// </summary>
        void ICachedDataTableService.ClearCache()
        {
            CachedDataTableService.ClearCache();
        }
        #endregion
        #region DataTableService
        public void RemoveTableFromCache(IMtReference index)
        {
            CachedDataTableService.RemoveTableFromCache(index);
        }

        /// <summary>
        /// GetCachedTable and GetTable forward to different service methods; which one consults the
        /// store and which fetches is decided by the wrapped service.
        /// </summary>
        public IDataTable GetCachedTable(IMtReference index)
        {
            return CachedDataTableService.GetCachedTable(index);
        }

        public IDataTable GetTable(IMtReference index)
        {
            return CachedDataTableService.GetTable(index);
        }
        #endregion
        #region VariableService
        public void RemoveVariableValueFromCache(IReference index)
        {
            CachedVariableValueService.RemoveVariableValueFromCache(index);
        }

        public void RemoveVariableValuesFromCache(IList<IReference> indexes)
        {
            CachedVariableValueService.RemoveVariableValuesFromCache(indexes);
        }

        /// <summary>
        /// A dataType of 0 and a null formatter are passed through unchanged; their meaning is up
        /// to the wrapped service.
        /// </summary>
        public IServiceReturn<IVariableValue> GetCachedVariableValue(IReference index, ushort dataType = 0, string formatter = null)
        {
            return CachedVariableValueService.GetCachedVariableValue(index, dataType, formatter);
        }

        /// <summary>
        /// The lists are forwarded as given; how indexes line up with dataTypes and formatters is
        /// decided by the wrapped service.
        /// </summary>
        public IList<IVariableValue> GetCachedVariableValues(IList<IReference> indexes, IList<ushort> dataTypes = null, IList<string> formatters = null)
        {
            return CachedVariableValueService.GetCachedVariableValues(indexes, dataTypes, formatters);
        }

        /// <summary>
        /// Every optional argument, including null data and a zero offset and size, reaches the
        /// service exactly as the caller passed it.
        /// </summary>
        public IVariableValue CreateVariableValue(ushort dataType, byte[] data = null, int offset = 0, int size = 0, string formatter = null, IReference reference = null)
        {
            return CachedVariableValueService.CreateVariableValue(dataType, data, offset, size, formatter, reference);
        }

        public IServiceReturn<IVariableValue> GetVariableValue(IReference index, ushort dataType = 0, string formatter = null)
        {
            return CachedVariableValueService.GetVariableValue(index, dataType, formatter);
        }

        public IServiceReturn<IList<IVariableValue>> GetVariableValues(IList<IReference> indexes, IList<ushort> dataTypes = null, IList<string> formatters = null)
        {
            return CachedVariableValueService.GetVariableValues(indexes, dataTypes, formatters);
        }

        public IServiceReturn SetVariableValue(IReference index, IVariableValue value)
        {
            return CachedVariableValueService.SetVariableValue(index, value);
        }

        /// <summary>
        /// The criteria and the result travel unchanged; this class adds no lookup or filtering.
        /// </summary>
        public IServiceReturn<IReference> FindVariableReference(IMtnReference criteria)
        {
            return CachedVariableValueService.FindVariableReference(criteria);
        }

        public IServiceReturn<IList<IReference>> FindVariableReferences(IList<IMtnReference> criteria)
        {
            return CachedVariableValueService.FindVariableReferences(criteria);
        }
        #endregion

        /// <summary>
        /// Sits outside the regions but is forwarded the same way, to the data-table service only.
        /// </summary>
        public void ClearDynamicTablesFromCache()
        {
            CachedDataTableService.ClearDynamicTablesFromCache();
        }
    }
}
