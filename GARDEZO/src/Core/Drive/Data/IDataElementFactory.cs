using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Device;
using GARDEZO.Core.Variable.Formatting;
using System.Collections.Generic;

namespace GARDEZO.Core.Drive.Data
{
  /// <since>1.7.0.0</since>
  public interface IDataElementFactory
  {
    /// <since>1.7.0.0</since>
    IMenuElement CreateMenuElement(IReference index);

    /// <since>1.7.0.0</since>
    IList<IConversionPair> GetConversionPairs(IReference index, string propertyName);
    /// <since>1.7.0.0</since>
    IVariableValue GetPropertyVariableValue(IReference index, string propertyName);
    /// <since>1.7.0.0</since>
    string GetPropertyFormattedValue(IReference index, string propertyName);
    /// <since>1.7.0.0</since>
    ushort GetDataType(IReference index);
  }
}
