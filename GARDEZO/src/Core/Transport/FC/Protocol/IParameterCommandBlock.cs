/*
 * A parameter command ready to send, given as its binary form.
 */
namespace GARDEZO.Core.Transport.FC.Protocol;

public interface IParameterCommandBlock
{
    byte[] BinaryData { get; }
}
