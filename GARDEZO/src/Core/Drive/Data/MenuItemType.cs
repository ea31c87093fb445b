namespace GARDEZO.Core.Drive.Data
{
  /// <!-- ver1.0 api -->
  /// <since>1.7.0.0</since>
  public enum MenuItemType
  {
    /// <since>1.7.0.0</since>
    Parameter,
    /// <since>1.7.0.0</since>
    ReadOnlyParameter,
    /// <since>1.7.0.0</since>
    ButtonParameter,
    /// <since>1.7.0.0</since>
    SystemParameter,
    /// <since>1.7.0.0</since>
    OptionBoardParameter,
  }
}
