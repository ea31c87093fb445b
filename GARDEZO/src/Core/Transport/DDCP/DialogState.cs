/*
 * Dialog screen states, stored as bytes, with codes running from 0x00 for NotActive up to 0x06.
 */
namespace GARDEZO.Core.Transport.DDCP {
    public enum DialogState : byte {
        NotActive = 0x00,
        ScreenAction = 0x01,
        ScreenOverlay = 0x02,
        ScreenProgress = 0x03,
        ScreenResult = 0x04,
        ScreenAborted = 0x05,
        ScreenPidAuto5 = 0x06
    }
}
