/*
 * One read result: the length, error code, data type byte and raw value bytes.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IParameterReadResponse
{
    byte Length { get; }
    ParameterError ErrorCode { get; }
    byte DataType { get; }
    byte[] MessageData { get; }
}
