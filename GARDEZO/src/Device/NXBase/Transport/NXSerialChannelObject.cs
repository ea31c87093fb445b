/*
 * Changes the communication speed of the device's serial channel through a firmware write.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Base.Transport;
    using Core.Common.Logger;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;

    public class NXSerialChannelObject : MessageTransportServiceBase, ISerialChannelObject
    {
        #region Constructor
        public NXSerialChannelObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }
        #endregion

        public void SetBaudRate(BaudRate baudRate)
        {
            // The 2-byte message is command code 0x0D, then the baud rate value as a byte. It is
            // sent without waiting for a reply.
            byte[] message = new byte[2];
            message[0] = (byte)Commands.CommSpeedCommend;
            message[1] = (byte)baudRate;

            Protocol.SendWrite(new DeviceProtocolMessage(Objects.FWWrite, message));
        }

        private enum Commands
        {
            CommSpeedCommend = 0x0D
        }
    }
}
