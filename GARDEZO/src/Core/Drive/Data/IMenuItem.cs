using GARDEZO.Core.Common.Variable;
using System;

namespace GARDEZO.Core.Drive.Data
{
  /// <since>1.0.0.0</since>
  public interface IMenuItem : IMenuElement, IVariableItem
  {
    /// <since>1.7.0.0</since>
    Attributes Attributes { get; }
    /// <since>1.7.0.0</since>
    MenuItemType Type { get; }

    /// <since>1.7.0.0</since>
    IVariableValue Default { get; }
    /// <since>1.7.0.0</since>
    ushort DataType { get; }
    /// <since>1.0.0.0</since>
    string Identifier { get; }
    /// <since>1.0.0.0</since>
    byte NumberOfDecimals { get; }

    /// <!-- ver2.2 api -->
    /// <since>1.8.3.0</since>
    string GetFormattedValue(MenuItemProperty value);
  }
}
