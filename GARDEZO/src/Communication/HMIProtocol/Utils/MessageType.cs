/*
 * HMI message kinds, numbered 0 to 3 in the order declared.
 */
namespace GARDEZO.Communication.HMIProtocol.Utils
{
    public enum MessageType
    {
        READ = 0x00,
        WRITE,
        WRITE_WITH_ANSWER,
        ANSWER
    }
}
