/*
 * Changes the baud rate, returning bool for success.
 */
namespace GARDEZO.Core.Communication.Media
{
  public interface ISerialConnection
  {
    bool ChangeBaudRate(int baudRate);
  }
}
