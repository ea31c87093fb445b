/*
 * Unit details: unit string, conversion and index, all ushort.
 */
namespace GARDEZO.Core.Common.Variable
{
    public interface IVariableUnitDefinition
    {
        ushort UnitString { get; }
        ushort Conversion { get; }
        ushort Index { get; }
    }
}
