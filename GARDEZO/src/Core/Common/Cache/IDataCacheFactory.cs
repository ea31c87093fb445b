/*
 * Factory for IDataCache instances: five methods fix the key to one reference interface, and
 * CreateCache takes any key type. The caller always chooses the value type.
 */
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Common.Cache
{
  public interface IDataCacheFactory
  {
    IDataCache<IReference, TValue> CreateReferenceCache<TValue>();
    IDataCache<IFcReference, TValue> CreateFcCache<TValue>();
    IDataCache<IMtrReference, TValue> CreateMtrCache<TValue>();
    IDataCache<IMtReference, TValue> CreateMtCache<TValue>();
    IDataCache<IMtlReference, TValue> CreateMtlCache<TValue>();
    IDataCache<TKey, TValue> CreateCache<TKey, TValue>();
  }
}
