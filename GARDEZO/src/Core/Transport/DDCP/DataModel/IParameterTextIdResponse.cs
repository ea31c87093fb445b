/*
 * Text id and help-text id of one parameter, with an error code.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IParameterTextIdResponse
{
    ParameterError ErrorCode { get; }
    ushort TextId { get; }
    ushort HelpTextId { get; }
}
