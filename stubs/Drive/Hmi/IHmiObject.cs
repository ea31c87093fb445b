// Stand-in for one object of a drive's HMI object table (a device we lack): answers its requests.
using GARDEZO.Communication.HMIProtocol.Utils;

namespace Drive.Stub.Hmi
{
    /// <summary>
    /// One HMI object of the stand-in drive: takes the operator and payload of a request to its object
    /// number and returns the reply payload, or null when the request gets no reply.
    /// </summary>
    public interface IHmiObject
    {
        /// <summary>
        /// Object byte the requests carry.
        /// </summary>
        byte Number { get; }

        byte[] Handle(MessageType type, byte[] data);
    }
}
