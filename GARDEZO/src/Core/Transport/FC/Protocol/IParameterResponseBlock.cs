/*
 * Decoded parameter reply: response kind, fault report, numeric value, and a string value in both
 * text and byte form.
 */
namespace GARDEZO.Core.Transport.FC.Protocol;

public interface IParameterResponseBlock
{
    ParameterResponse Response { get; }
    ErrorCode FaultReport { get; }
    uint Value { get; }
    string StringValue { get; }
    byte[] StringValueInBytes { get; }
}
