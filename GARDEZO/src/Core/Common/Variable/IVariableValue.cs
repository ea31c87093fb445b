using System;
using GARDEZO.Core.Platform.Data.Collection;

namespace GARDEZO.Core.Common.Variable
{
  /// <summary>
  /// A value can hold child values, so arrays or structures nest.
  /// </summary>
  public interface IVariableValue : ICollection<IVariableValue>
  {
    ushort DataType { get; }

    /// <summary>
    /// Gets the value as a formatted string.
    /// </summary>
    /// <param name="formatter">If the formatter is null, the DefaultFormatter is used.</param>
    /// <returns>Formatted string of the value.</returns>
    string GetFormattedValue(string formatter = null);

    string DefaultFormatter { get; }
    
    /// <summary>
    /// Kept for older callers. The typed accessors below replace it.
    /// </summary>
    [Obsolete("Try to use ValueAsString or ValueAsDouble instead!")]
    object UnformattedValue { get; set; }

    string ValueAsString { get; set; }
    double ValueAsDouble { get; set; }
    byte[] ValueAsBinary { get; set; }
    /// <summary>
    /// The date and time forms are nullable, so a value that has no such form can return null.
    /// </summary>
    DateTime? ValueAsDateTime { get; set; }
    TimeSpan? ValueAsTimeSpan { get; set; }

    VariableAttributes Attributes { get; }
  }

  /// <summary>
  /// Flag bits. A value can have both, or neither.
  /// </summary>
  [Flags]
  public enum VariableAttributes
  {
    IsHidden = (1 << 0), // Variable should be hidden from user
    HasStaticStringValue = (1 << 1) // Variable has a table of text values for example "YES/NO" 
  }
}
