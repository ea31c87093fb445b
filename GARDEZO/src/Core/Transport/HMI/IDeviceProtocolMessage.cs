/*
 * One protocol message: a target object byte and its payload bytes.
 */
namespace GARDEZO.Core.Transport.HMI;

public interface IDeviceProtocolMessage
{
    byte[] Data { get; }
    byte Object { get; }
}
