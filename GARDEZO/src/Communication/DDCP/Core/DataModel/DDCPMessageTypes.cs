/*
 * Command codes for DDCP requests: menu children 1, parameter attribute, choice and index queries
 * 10–13, value read and write 20–21.
 */
namespace GARDEZO.Communication.DDCP.Core.DataModel
{
    // Commands
    public enum DDCPMessageTypes
    {
        GetMenuChildren = 1,
        GetStaticParamAttributes = 10,
        GetDynamicParamAttributes = 11,
        GetParamChoiceList = 12,
        GetParamIndexFunction = 13,
        ReadParamValue = 20,
        WriteParamValue = 21
    }
}
