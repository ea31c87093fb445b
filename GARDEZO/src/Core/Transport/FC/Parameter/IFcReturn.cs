/*
 * Outcome of an FC parameter access: an ok flag, the value as a string and as raw bytes, the
 * response kind and the error code.
 */
using GARDEZO.Core.Transport.FC.Protocol;

namespace GARDEZO.Core.Transport.FC.Parameter;

public interface IFcReturn
{
    bool Ok { get; }
    string Value { get; }
    byte[] RawValue { get; }
    ParameterResponse Response { get; }
    ErrorCode Error { get; }
}
