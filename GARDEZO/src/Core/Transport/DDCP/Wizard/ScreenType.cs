/*
 * Layout of a wizard screen; Overlay is zero and is the default.
 */
namespace GARDEZO.Core.Transport.DDCP.Wizard;

public enum ScreenType : byte
{
    Overlay = 0x00,
    OneElementScreen = 0x01,
    TwoElementScreen = 0x02
}
