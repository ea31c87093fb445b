namespace GARDEZO.Core.Common.Reference
{
  /// <summary>
  /// Marks a reference that may address a variable by identifier or by index (stored as module -2, table 0).
  /// </summary>
  public interface IIdOrIndexReference
  {
  }
}
