using System;

namespace GARDEZO.Core.Drive.Data
{
  /// <summary>
  /// Members after None take explicit single-bit values, so they can be combined as flags.
  /// </summary>
  [Flags]
  /// <since>1.0.0.0</since>
  public enum Attributes
  {
    /// <since>1.0.0.0</since>
    None = 0,

    /// <since>1.0.0.0</since>
    ParameterValueNotSavedOverPowerOff = 1,
    /// <since>1.0.0.0</since>
    PasswordProtected = 2,
    /// <since>1.0.0.0</since>
    Dynamic = 4
  }
}
