using System.Collections.Generic;

namespace GARDEZO.Core.Common.Cache
{
  /// <summary>
  /// Single cache contract used with all reference key types. Only AddValueToCache puts values in;
  /// the two clear methods remove one key or all keys.
  /// </summary>
  public interface IDataCache<TKey, TValue>
  {
    /// <summary>
    /// Hakee arvon välimuistista
    /// </summary>
    TValue GetValueFromCache(TKey key);

    /// <summary>
    /// Tyhjentää item välimuistista
    /// </summary>
    void ClearValueFromCache(TKey key);

    /// <summary>
    /// Tyhjentää koko välimuistin
    /// </summary>
    void ClearValuesFromCache();

    /// <summary>
    /// Lisää välimuistiin uuden id->value parin
    /// </summary>
    void AddValueToCache(TKey key, TValue value);

    /// <summary>
    /// Palauttaa kaikki cachen olettdum arvot enumerablenä
    /// </summary>
    /// <returns>IEnumerable of cache values</returns>
    IEnumerable<TValue> GetCachedValues();

    /// <summary>
    /// Hakee keyvaluecollectionin
    /// </summary>
    IEnumerable<IKeyValuePair<TKey, TValue>> GetKeyValuePairs();
  }
}
