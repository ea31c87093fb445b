/*
 * Declares the value properties that menu items and wizard parameters share: value type, current
 * value with bounds, unit, format and choices.
 */
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Variable.Formatting;
using System;
using System.Collections.Generic;

namespace GARDEZO.Core.Drive.Data
{
  /// <summary>
  /// GetChoiceList takes an array index that defaults to 0, the first element.
  /// </summary>
  public interface IVariableItem
  {
    /// <since>1.0.0.0</since>
    MenuItemValueType ValueType { get; }
    /// <since>1.0.0.0</since>
    IVariableValue Min { get; }
    /// <since>1.0.0.0</since>
    IVariableValue Max { get; }
    /// <since>1.0.0.0</since>
    IVariableValue Value { get; }
    /// <since>1.0.0.0</since>
    string Unit { get; }
    /// <since>1.0.0.0</since>
    string Format { get; }
    /// <since>1.0.0.0</since>
    IList<IConversionPair> GetChoiceList(int arrayIndex = 0);

  }
}
