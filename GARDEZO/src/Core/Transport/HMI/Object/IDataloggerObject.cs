/*
 * Datalogger session protocol: OpenConnection returns a handle that the status, control and path
 * calls take, and CloseConnection releases it. GetVersion needs no handle. Each call returns a
 * bool along with a status byte.
 */
namespace GARDEZO.Core.Transport.HMI.Object;

public interface IDataloggerObject
{
    bool OpenConnection(byte number, out byte status, out byte handle);
    bool CloseConnection(out byte status, byte handle);
    bool GetVersion(out byte version, out byte revision);
    bool GetStatusInfo(byte handle, byte command, byte additionalParameters, out byte status, out byte[] answer);
    bool SendControlCommand(byte handle, byte command, byte additionalParameters, out byte status);
    bool GetPath(byte handle, byte command, out byte status, out string path);
}
