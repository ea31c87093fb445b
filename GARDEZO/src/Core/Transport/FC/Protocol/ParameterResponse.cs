/*
 * Kinds of parameter replies. Word and dword replies match the command widths, and Error (0x07)
 * means the fault code holds the details.
 */
namespace GARDEZO.Core.Transport.FC.Protocol
{
    public enum ParameterResponse
    {
        NoResponse = 0x00,
        ParamWordTransferred = 0x01,
        ParamDWordTransferred = 0x02,
        ParamDescriptionElementTransferred = 0x03,
        Error = 0x07,
        TextTransferred = 0x0F
    }
}
