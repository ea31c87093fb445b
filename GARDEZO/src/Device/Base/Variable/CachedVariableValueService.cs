/*
 * Wraps another variable value service with a cache keyed by reference. Reads try the cache first
 * and fall back to the wrapped service, and each successful read or write through this class
 * stores the value in the cache. Batch reads fetch only the missing references in one call to the
 * wrapped service, then answer every requested reference from the cache. Values stay cached until
 * ClearCache or the Remove methods drop them. Creating values and finding references go straight
 * to the wrapped service without touching the cache.
 */
using System.Collections.Generic;

using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Variable;
using GARDEZO.Common.Utils;

namespace GARDEZO.Device.Base.Variable
{
    public class CachedVariableValueService : IVariableValueCacheOwner, ICachedVariableValueService, IVariableValueService
    {
        private readonly IDataCache<IReference, IVariableValue> _cache;
        private readonly IVariableValueService _variableValueService;
        private readonly ILogger _logger;

        public IDataCache<IReference, IVariableValue> Cache
        {
            get { return _cache; }
        }

        public CachedVariableValueService(IDataCacheFactory dataCacheFactory, IVariableValueService variableValueService,
            ILogger logger)
        {
            _cache = dataCacheFactory.CreateReferenceCache<IVariableValue>();
            _variableValueService = variableValueService;
            _logger = logger;
        }

        public void ClearCache()
        {
            _cache.ClearValuesFromCache();
        }

        public void RemoveVariableValueFromCache(IReference index)
        {
            _cache.ClearValueFromCache(index);
        }

        public void RemoveVariableValuesFromCache(IList<IReference> indexes)
        {
            foreach (var index in indexes)
            {
                _cache.ClearValueFromCache(index);
            }
        }

        public IServiceReturn<IVariableValue> GetCachedVariableValue(IReference index, ushort dataType = 0,
            string formatter = null)
        {
            // A null from the cache counts as a miss, so a value that is itself null is fetched
            // again on every read.
            var tmp = _cache.GetValueFromCache(index);
            if (tmp == null)
            {
                return GetVariableValue(index, dataType, formatter);
            }
            // A hit is wrapped as a successful result without any call to the wrapped service;
            // dataType and formatter are not used.
            IServiceReturn<IVariableValue> ret = new ServiceReturn<IVariableValue>
            {
                Ok = true,
                Value = tmp
            };
            return ret;
        }

        public IList<IVariableValue> GetCachedVariableValues(IList<IReference> indexes,
            IList<ushort> dataTypes = null, IList<string> formatters = null)
        {
            var cacheRequest = new List<IReference>();
            List<ushort> dataTypeCacheRequest = null;
            List<string> formatterCacheRequest = null;

            if (dataTypes != null)
            {
                dataTypeCacheRequest = new List<ushort>();
            }

            if (formatters != null)
            {
                formatterCacheRequest = new List<string>();
            }

            // The request holds only missing references, each once, and dataTypes and formatters
            // stay aligned by taking the entry at the same position i. For indexes A, B, A with
            // only B cached, the request is A with dataTypes[0].
            for (var i = 0; i < indexes.Count; i++)
            {
                var index = indexes[i];

                if (_cache.GetValueFromCache(index) == null && !cacheRequest.Contains(index))
                {
                    cacheRequest.Add(index);
                    if (dataTypeCacheRequest != null)
                    {
                        // When dataTypes or formatters are given, they must be at least as long as
                        // indexes.
                        dataTypeCacheRequest.Add(dataTypes[i]);
                    }
                    if (formatterCacheRequest != null)
                    {
                        formatterCacheRequest.Add(formatters[i]);
                    }
                }
            }

            if (cacheRequest.Count > 0)
            {
                // The batch result is discarded; a failed fetch just leaves those references out
                // of the cache.
                GetVariableValues(cacheRequest, dataTypeCacheRequest, formatterCacheRequest);
            }

            var values = new List<IVariableValue>();

            // The result has one entry per requested index in order, duplicates included, and a
            // reference that could not be fetched comes back as null rather than as an error.
            foreach (var index in indexes)
            {
                values.Add(_cache.GetValueFromCache(index));
            }

            return values;
        }

        public IVariableValue CreateVariableValue(ushort dataType, byte[] data = null, int offset = 0, int size = 0,
            string formatter = null, IReference reference = null)
        {
            // Values created here are not cached.
            return _variableValueService.CreateVariableValue(dataType, data, offset, size, formatter, reference);
        }

        public IServiceReturn<IVariableValue> GetVariableValue(IReference index, ushort dataType = 0, string formatter = null)
        {
            var responseVariable = _variableValueService.GetVariableValue(index, dataType, formatter);
            // A failed read is returned unchanged and nothing is cached, so the next cached read
            // tries the service again.
            if (!responseVariable.Ok) return responseVariable;
            _cache.AddValueToCache(index, responseVariable.Value);
            return responseVariable;
        }

        public IServiceReturn<IList<IVariableValue>> GetVariableValues(IList<IReference> indexes, IList<ushort> dataTypes = null,
            IList<string> formatters = null)
        {
            var responseVariableList = _variableValueService.GetVariableValues(indexes, dataTypes, formatters);
            if (!responseVariableList.Ok)
            {
                return responseVariableList;
            }
            // Values are matched to references by position, so the wrapped service's list must
            // follow the order of indexes.
            for (var i = 0; i < indexes.Count; i++)
            {
                _cache.AddValueToCache(indexes[i], responseVariableList.Value[i]);
            }

            return responseVariableList;
        }

        public IServiceReturn SetVariableValue(IReference index, IVariableValue value)
        {
            // The cache is updated only after the wrapped service reports success, and it stores
            // the value as passed in, not one read back.
            var response = _variableValueService.SetVariableValue(index, value);
            if (!response.Ok) return response;
            _cache.AddValueToCache(index, value);
            return response;
        }

        public IServiceReturn<IReference> FindVariableReference(IMtnReference criteria)
        {
            return _variableValueService.FindVariableReference(criteria);
        }

        public IServiceReturn<IList<IReference>> FindVariableReferences(IList<IMtnReference> criteria)
        {
            return _variableValueService.FindVariableReferences(criteria);
        }
    }
}
