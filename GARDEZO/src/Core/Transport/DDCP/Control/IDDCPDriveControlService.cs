/*
 * Controls the drive remotely: emulated keypad presses, setting and reading the speed reference,
 * ping, wink start and stop, and a close-connection notice. GetSpeedReference returns the local
 * reference and the actual speed through out parameters, not a return value.
 */
namespace GARDEZO.Core.Transport.DDCP.Control;

public interface IDDCPDriveControlService
{
    KeyPressStatus SendKeyboadPress(Keys keysPressed);
    bool SetSpeedReference(int localReference);
    void GetSpeedReference(out int localReference, out int actualSpeedInReferenceUnits);
    void SendPingIndication();
    bool StartWinking();
    bool StopWinking();
    bool SendCloseConnectionIndication();
}
