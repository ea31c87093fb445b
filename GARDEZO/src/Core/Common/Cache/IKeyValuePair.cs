namespace GARDEZO.Core.Common.Cache
{
  /// <summary>
  /// Rajapinta cachen keyvaluepairille
  /// </summary>
  public interface IKeyValuePair<TKey, TValue>
  {
    /// <summary>
    /// Read-only pair, so cached entries are not changed through the enumeration.
    /// </summary>
    TKey Key { get; }

    TValue Value { get; }
  }
}
