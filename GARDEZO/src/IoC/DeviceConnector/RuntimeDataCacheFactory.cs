/*
 * Creates RuntimeDataCache instances keyed by the different reference kinds, each paired with the
 * equality comparer held for that kind, so each cache compares its keys with that comparer.
 */
using ReferenceEqualityComparer = GARDEZO.Platform.dotNet.Cache.ReferenceEqualityComparer;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Platform.dotNet.Cache;
using System.Collections.Generic;

namespace GARDEZO.IoC.DeviceConnector
{
    public class RuntimeDataCacheFactory : IDataCacheFactory
    {
        private readonly ILogger _logger;

        /// <summary>
        /// One comparer instance per kind is created here and shared by every cache this factory
        /// makes.
        /// </summary>
        private readonly MtIndexEqualityComparer _mtIndexEqualityComparer = new MtIndexEqualityComparer();
        private readonly MtrIndexEqualityComparer _mtrIndexEqualityComparer = new MtrIndexEqualityComparer();
        private readonly MtlIndexEqualityComparer _mtlIndexEqualityComparer = new MtlIndexEqualityComparer();
        private readonly ReferenceEqualityComparer _referenceEqualityComparer = new ReferenceEqualityComparer();
        private readonly FcReferenceEqualityComparer _fcReferenceEqualityComparer = new FcReferenceEqualityComparer();

        private readonly object _lock = new object();

        public RuntimeDataCacheFactory(ILogger logger)
        {
            _logger = logger;
        }

        public IDataCache<IReference, TValue> CreateReferenceCache<TValue>()
        {
            // Uses the ReferenceEqualityComparer aliased at the top of the file, from the platform
            // cache namespace rather than the system type of the same name.
            return new RuntimeDataCache<IReference, TValue>(_logger, _referenceEqualityComparer);
        }

        public IDataCache<IFcReference, TValue> CreateFcCache<TValue>()
        {
            return new RuntimeDataCache<IFcReference, TValue>(_logger, _fcReferenceEqualityComparer);
        }

        public IDataCache<IMtrReference, TValue> CreateMtrCache<TValue>()
        {
            return new RuntimeDataCache<IMtrReference, TValue>(_logger, _mtrIndexEqualityComparer);
        }

        public IDataCache<IMtReference, TValue> CreateMtCache<TValue>()
        {
            return new RuntimeDataCache<IMtReference, TValue>(_logger, _mtIndexEqualityComparer);
        }

        public IDataCache<IMtlReference, TValue> CreateMtlCache<TValue>()
        {
            return new RuntimeDataCache<IMtlReference, TValue>(_logger, _mtlIndexEqualityComparer);
        }

        public IDataCache<TKey, TValue> CreateCache<TKey, TValue>()
        {
            // No comparer is passed, so key matching here depends on how RuntimeDataCache treats a
            // null comparer.
            return new RuntimeDataCache<TKey, TValue>(_logger, null);
        }
    }
}
