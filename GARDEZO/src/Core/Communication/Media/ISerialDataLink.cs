/*
 * Serial data link that can also connect at a given baud rate.
 */
namespace GARDEZO.Core.Communication.Media
{
  public interface ISerialDataLink : IDataLink, ISerialConnection
  {
    void Connect(int baudrate);
  }
}
