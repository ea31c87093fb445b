using System;

namespace GARDEZO.Core.Drive.Data
{
  /// <summary>
  /// Members after None take implicit values in declaration order, so reordering changes their
  /// numbers.
  /// </summary>
  [Flags]
  /// <since>1.0.0.0</since>
  public enum Attributes
  {
    /// <since>1.0.0.0</since>
    None = 0,

    /// <since>1.0.0.0</since>
    ParameterValueNotSavedOverPowerOff,
    /// <since>1.0.0.0</since>
    PasswordProtected,
    /// <since>1.0.0.0</since>
    Dynamic
  }
}
