namespace GARDEZO.Core.Drive.Data
{
  /// <since>1.7.0.0</since>
  public enum MenuItemProperty
  {
    /// <since>1.7.0.0</since>
    Value,
    /// <since>1.7.0.0</since>
    Min,
    /// <since>1.7.0.0</since>
    Max,
    /// <since>1.7.0.0</since>
    Default
  }
}
