/*
 * Adapts a plain IDataLink to ISerialDataLink by forwarding events, transmit, connect, dispose and
 * state to the wrapped link.
 */
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.IoC.DeviceConnector.Util
{
    /// <summary>
    /// Implements support for serial port transport layers. Can be used
    /// to communicate over virtual serial port.
    /// </summary>
    public class ToSerialPortWrapper : ISerialDataLink
    {
        private readonly GARDEZO.Core.Communication.Media.IDataLink _dataLink;

        public ToSerialPortWrapper(GARDEZO.Core.Communication.Media.IDataLink dataLink)
        {
            _dataLink = dataLink;
        }

        public event DataReceived DataReceived
        {
            // Handlers are attached directly to the wrapped link, so removing one needs the same
            // delegate.
            add { _dataLink.DataReceived += value; }
            remove { _dataLink.DataReceived -= value; }
        }

        public void Transmit(byte[] message)
        {
            _dataLink.Transmit(message);
        }

        public string Name => _dataLink.Name;

        public string ShortName => _dataLink.ShortName;

        public void Dispose()
        {
            _dataLink.Dispose();
        }

        public void Connect()
        {
            _dataLink.Connect();
        }

        public DataLinkState State => _dataLink.State;

        /// <summary>
        /// Baud rate requests have no effect: ChangeBaudRate reports success without changing
        /// anything, and Connect(int) ignores the rate and does a plain connect.
        /// </summary>
        public bool ChangeBaudRate(int baudRate)
        {
            return true;
        }

        public void Connect(int baudrate)
        {
            Connect();
        }
    }
}
