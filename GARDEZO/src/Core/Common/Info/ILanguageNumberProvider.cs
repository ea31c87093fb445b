namespace GARDEZO.Core.Common.Info
{
  public interface ILanguageNumberProvider
  {
    #region METHODS

    /// <summary>
    ///   Gets the system language
    /// </summary>
    short GetSystemLanguage();

    #endregion
  }
}
