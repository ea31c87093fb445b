/*
 * Result of a command parameter, reduced to a single dialog state byte.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface ICommandParameterResponse
{
    byte DialogState { get; }
}
