/*
 * One FC menu entry. The limits, the default and the conversion index are kept as strings.
 * DataType, the read-only and text flags, and the element count describe how the entry is handled.
 */
using GARDEZO.Core.Variable;

namespace GARDEZO.Core.Transport.FC.DataModel;

public interface IFCMenuItem
{
    string MenuIndex { get; }
    string Text { get; }
    string HelpText { get; }
    string Unit { get; }
    string LowerLimit { get; }
    string UpperLimit { get; }
    string Default { get; }
    FcDataType DataType { get; }
    string ConversionIndex { get; }
    bool IsReadOnly { get; }
    bool TextAvailable { get; }
    uint NumberOfElements { get; }
}
