/*
 * Board entry for MonGetCanBoardInfo; szCardInfo is marshalled as an inline array of exactly 256
 * bytes.
 */
using System.Runtime.InteropServices;

namespace GARDEZO.Communication.MonitorBus.Interfaces
{
  public struct boardInfo_struct
  {
    public int lMonbusHndl;
    public int lBoardType;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] szCardInfo;
  }
}
