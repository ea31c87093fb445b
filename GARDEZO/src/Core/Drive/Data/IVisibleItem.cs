/*
 * Declares display data shared by menu elements and wizard parameters: visibility, text and help.
 */
namespace GARDEZO.Core.Drive.Data
{
  public interface IVisibleItem
  {
    /// <since>1.0.0.0</since>
    bool IsVisible { get; }
    /// <since>1.0.0.0</since>
    string Text { get; }
    /// <since>1.0.0.0</since>
    string HelpText { get; }
  }
}
