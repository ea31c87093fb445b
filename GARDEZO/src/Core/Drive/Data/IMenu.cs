using System.Collections.Generic;

namespace GARDEZO.Core.Drive.Data
{
  /// <since>1.0.0.0</since>
  public interface IMenu : IMenuElement
  {
    /// <since>1.7.0.0</since>
    IList<IMenuElement> Children { get; }
  }
}
