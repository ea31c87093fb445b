/*
 * Identifies an FC parameter by number and index, with its data type and conversion index.
 */
namespace GARDEZO.Core.Transport.FC.Parameter;

public interface IFcParameter
{
    short ConversionIndex { get; }
    byte DataType { get; }
    byte ParameterIndex { get; }
    ushort ParameterNumber { get; }
}
