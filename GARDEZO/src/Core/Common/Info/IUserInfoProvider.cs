namespace GARDEZO.Core.Common.Info
{
  /// <summary>
  /// Extends the language provider with logging switches and the permanent cache path.
  /// </summary>
  public interface IUserInfoProvider : ILanguageNumberProvider
  {
    #region PROPERTIES
    
    /// <summary>
    /// Käytetäänkö debug lokitusta cachen toiminnalle
    /// </summary>
    bool CacheDebugLoggingEnabled { get; }
    
    /// <summary>
    /// Käytetäänkö debug lokitusta protokollan toiminnalle
    /// </summary>
    bool ProtocolDebugLoggingEnabled { get; }

    /// <summary>
    /// Käytetäänkö debug lokitusta data linkin toiminnalle
    /// </summary>
    bool DataLinkDebugLoggingEnabled { get; }

    /// <summary>
    /// Polku pysyvän välimuistin tiedostolle
    /// </summary>
    string PermanentCachePath { get; }

    #endregion
  }
}
