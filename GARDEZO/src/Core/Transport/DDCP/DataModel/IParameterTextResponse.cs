/*
 * Resolved text and help text of one parameter, with an error code.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IParameterTextResponse
{
    ParameterError ErrorCode { get; }
    string Text { get; }
    string HelpText { get; }
}
