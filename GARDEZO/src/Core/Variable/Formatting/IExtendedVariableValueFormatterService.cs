/*
 * Adds to GetFormatter a formatter lookup by ushort data type, plus text and conversion pairs for
 * a reference.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Variable.Formatting
{
    public interface IExtendedVariableValueFormatterService : IVariableValueFormatterService
    {
        IVariableValueFormatter GetVariableValueFormatter(ushort dataType);
        string GetText(IReference reference);
        IEnumerable<IConversionPair> GetConversionPairs(IReference reference);
    }
}
