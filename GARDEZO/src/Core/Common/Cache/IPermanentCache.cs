namespace GARDEZO.Core.Common.Cache
{
  /// <summary>
  /// SaveChanges writes the whole cache and Restore reads it all back; neither works per item.
  /// </summary>
  public interface IPermanentCache
  {
    #region PUBLIC FUNCTIONS

    /// <summary>
    ///   Saves the cache and all its data to permanent cache
    /// </summary>
    void SaveChanges();

    /// <summary>
    ///   Restores the cache and all its data from permanent cache
    /// </summary>
    void Restore();

    #endregion
  }
}
