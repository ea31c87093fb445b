/*
 * Entry kinds for menu tree items: menu kinds use 0x00–0x07 with gaps, parameter kinds use
 * 0x0A–0x0E, and Error at 0x64 lies outside both ranges.
 */
namespace GARDEZO.Communication.DDCP.Core.DataModel
{
    public enum EntryType
    {
        MenuContainingMenus = 0x00,
        MenuContainingParameters = 0x02,
        MenuContainsGraph = 0x03,
        MenuContainsComputedParameters = 0x05,
        MenuContainsLoggings = 0x06,
        MenuContainsSpecialSubMenus = 0x07,

        ChoicelistParameter = 0x0A,
        ContinuousParameter = 0x0B,
        ContinuousArrayParameter = 0x0C,
        ChoicelistArrayParameter = 0x0D,
        UnknownParameter = 0x0E,

        // Not in protocol
        Error = 0x64,
    }
}
