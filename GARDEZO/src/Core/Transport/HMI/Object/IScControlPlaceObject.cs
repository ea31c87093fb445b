/*
 * Sends a numbered firmware command with byte data and reads speed as a double.
 */
namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IScControlPlaceObject
    {
        bool WriteFwCommand(byte number, byte[] data);
        bool ReadctualSpeed(out double speed);
    }
}
