/*
 * Parameter definition built on IVariableDefinition, with ushort class, index, string, unit and
 * conversion fields, and int minimum, maximum and increment. FormatType, Format, DataType,
 * Conversion, MinMaxType, VisibleLock, Minimum and Maximum share names with IVarDefinition, which
 * is also reachable through the inherited VarDefinition.
 */
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Common.Parameter
{
    public interface IParameterDefinition : IVariableDefinition
    {
        ushort Class { get; }

        ushort ParameterValueIndex { get; }

        ushort NameStringIndex { get; }
        
        ushort UnitStringIndex { get; }

        ushort ConversionForUnit { get; }

        ushort ConversionIndex { get; }

        ushort FormatType { get; }
        
        ushort Format { get; }

        ushort DataType { get; }

        ushort Conversion { get; }
        
        ushort MinMaxType { get; }

        ushort Task { get; }

        ushort ChangeLock { get; }
        ushort VisibleLock { get; }
        int Minimum { get; }
        int Maximum { get; }

        int Increment { get; }
    }
}
