/*
 * Monitor-bus access for drives. Initialize reports success as a bool, and each Mon method returns
 * an int while it does one of several jobs: loading a CAN driver library, setting setup files,
 * changing the baud rate, scanning hardware, opening or closing the connection, or sending
 * messages to a numbered drive. DriveStatusMsgType holds one drive's number, status, output
 * frequency and motor current as ints, and comes back in the out array of
 * MonGetAllActiveNodesStatus.
 */
#region

using System;

#endregion

namespace GARDEZO.Communication.MonitorBus.Interfaces
{
  public struct DriveStatusMsgType
  {
    public int drive;
    public int mcstatus;
    public int outputfrequency;
    public int motorcurrent;
  }

  public interface IMonitorBus : IDisposable
  {
    bool Initialize();

    int MonWriteWithResponse(int driveNumber, byte objectType, byte[] outMessage, uint outMessageSize, byte[] inMessage, uint inMessageSize, ref uint pinMessageSize, uint milliseconds);
    int MonSendRead(int driveNumber, byte objectType, byte[] outMessage, uint outMessageSize, byte[] inMessage, uint inMessageSize, ref uint pinMessageSize, uint milliseconds);
    int MonPostMessage(int driveNumber, uint messageType, byte objectType, byte[] message, uint messageSize);
    int MonSetHardwareSetupFile(string fileName, string module, int monbusHndl);
    int MonSetRouterSetupFile(string fileName, string fieldId);

    int MonLoadDriverLib(int caNdriverId);
    int MonChangeBaudrate(int monBusHandle, uint baudRate);
    int MonGetCanBoardInfo(ref boardInfo_struct[] info, int size, ref int entries);
    int MonGetAllActiveNodesStatus(out DriveStatusMsgType[] status, int size, ref int entries);
    int MonScanCanHardware();

    int MonOpenConnection();
    int MonCloseConnection();
    int MonCloseMeasure();
    int MonShutDown();
    void Dispose();
  }
}
