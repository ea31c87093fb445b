namespace GARDEZO.Core.Drive.Fault
{
  /// <since>1.0.0.0</since>
  public enum Faults
  {
    /// <since>1.0.0.0</since>
    Active,
    /// <since>1.0.0.0</since>
    History
  }
}
