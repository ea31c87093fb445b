/*
 * HMI message operator codes; every value uses only the top three bits of a byte.
 */
namespace GARDEZO.Communication.HMIProtocol.Utils
{
    public enum MessageOperator
    {
        HMI_OPER_WRITE = 0x80,
        HMI_OPER_WRITE_WITH_RESPONSE = 0xA0,
        HMI_OPER_READ = 0x40,
        HMI_OPER_ANSWER = 0xC0,
        HMI_OPER_BLOCK = 0x00
    }
}
