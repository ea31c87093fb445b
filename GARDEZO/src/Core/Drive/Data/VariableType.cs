namespace GARDEZO.Core.Drive.Data
{
  /// <since>1.0.0.0</since>
  public enum VariableType
  {
    /// <since>1.0.0.0</since>
    Application,
    /// <since>1.0.0.0</since>
    Firmware,
    /// <since>1.0.0.0</since>
    IVariable
  }
}
