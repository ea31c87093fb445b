/*
 * Variable definition data: ushort index, name string, format, data type, conversion and limit
 * type, int minimum and maximum, a visibility lock and a unit definition.
 */
namespace GARDEZO.Core.Common.Variable
{
    public interface IVarDefinition
    {
        ushort Index { get; }
        ushort NameString { get; }
        IVariableUnitDefinition Unit { get; }
        ushort FormatType { get; }
        ushort Format { get; }
        ushort DataType { get; }
        ushort Conversion { get; }
        ushort MinMaxType { get; }
        int Minimum { get; }
        int Maximum { get; }
        ushort VisibleLock { get; }
    }
}
