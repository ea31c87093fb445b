namespace GARDEZO.Core.Common.Logger
{
  ///<summary>
  ///Rajapinta loggerin tehdaslle
  /// </summary>
  public interface ILoggerFactory
  {
    #region PUBLIC FUNCTIONS

    /// <summary>
    /// debug is true when not given.
    /// </summary>
    ILogger Create(string name, bool debug = true);

    #endregion
  }
}
