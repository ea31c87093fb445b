/*
 * Declares a menu node that is both a data element and a visible item, flagged as menu or not.
 */
namespace GARDEZO.Core.Drive.Data
{
  public interface IMenuElement : IDataElement, IVisibleItem
  {
    /// <!-- ver1.0.0.0 api -->
    /// <since>1.7.0.0</since>
    bool IsMenu { get; }
    /// <since>1.7.0.0</since>
    string MenuIndex { get; }
  }
}
