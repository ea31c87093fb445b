namespace GARDEZO.Core.Drive.Data
{
  /// <!-- ver1.0 api -->
  /// <since>1.7.0.0</since>
  public enum MenuItemValueType
  {
    /// <since>1.7.0.0</since>
    String,
    /// <since>1.7.0.0</since>
    Numeric,
    /// <since>1.7.0.0</since>
    ChoiceList,
    /// <since>1.7.0.0</since>
    Custom
  }
}
