using GARDEZO.Core.Common.Reference;
using System;

namespace GARDEZO.Core.Drive.Data
{
  /// <since>1.0.0.0</since>
  [Flags]
  public enum RestoreParameterFlag
  {
    /// <since>1.0.0.0</since>
    None = 0x00,

    /// <since>1.0.0.0</since>
    PowerSizeIndependent = 0x01,
    /// <since>1.0.0.0</since>
    SafetyOption = 0x02,
    /// <since>1.0.0.0</since>
    CommonToAllSetups = 0x04,
    /// <since>1.0.0.0</since>
    CommonToAllSetupsExceptFactory = 0x08
  }

  /// <since>1.0.0.0</since>
  public interface IRestoreReference : IReference, IIdOrIndexReference
  {
    /// <since>1.0.0.0</since>
    RestoreParameterFlag Options { get; }
  }
}
