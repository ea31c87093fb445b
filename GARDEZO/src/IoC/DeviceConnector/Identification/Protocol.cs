/*
 * Names detectable protocols, with Unknown as 0, and declares a callback reporting which protocol
 * a data link uses.
 */
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.IoC.DeviceConnector.Identification
{
    public enum Protocol
    {
        Unknown = 0,
        Mboot = 1,
        Hmi = 2
    }

    public delegate void ProtocolDetected(string sender, IDataLink dataLink, Protocol protocol);
}
