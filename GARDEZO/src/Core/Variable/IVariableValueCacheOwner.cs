/*
 * Exposes the cache behind the cached service, keyed by IReference and holding IVariableValue.
 */
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Variable
{
    public interface IVariableValueCacheOwner : ICachedVariableValueService, IVariableValueService
    {
        IDataCache<IReference, IVariableValue> Cache    { get; }
    }
}
