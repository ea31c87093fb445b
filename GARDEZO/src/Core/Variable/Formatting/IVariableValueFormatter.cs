/*
 * A formatter is its string plus a list of members, each with a short offset, a data type, a name
 * and a table size.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Variable.Formatting
{
    public interface IVariableValueFormatter
    {
        string FormatterString { get; }
        IList<IVariableValueFormatterMember> Members { get; }
    }

    public interface IVariableValueFormatterMember
    {
        short Offset { get; }
        short DataType { get; }
        string MemberName { get; }
        short TableSize { get; }
    }
}
