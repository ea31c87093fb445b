namespace GARDEZO.Core.Drive.Data
{
  /// <since>1.7.0.0</since>
  public enum MenuType
  {
    /// <since>1.7.0.0</since>
    Main,
    /// <since>1.7.0.0</since>
    Quick
  }
}
