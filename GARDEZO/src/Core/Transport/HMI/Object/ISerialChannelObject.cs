/*
 * Sets the channel's baud rate from a BaudRate value and returns nothing.
 */
namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface ISerialChannelObject
    {
        void SetBaudRate(BaudRate baudRate);
    }
}
