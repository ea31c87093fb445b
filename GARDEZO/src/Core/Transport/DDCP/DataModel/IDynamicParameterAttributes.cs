/*
 * Runtime attributes of a parameter: access rights, minimum and maximum limits as raw bytes, unit
 * text and an error code.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IDynamicParameterAttributes
{
    ParameterError Error { get; }
    ParameterAccess ParameterAccess { get; }
    byte[] ParameterMaxLimit { get; }
    byte[] ParameterMinLimit { get; }
    string UnitText { get; }
}
