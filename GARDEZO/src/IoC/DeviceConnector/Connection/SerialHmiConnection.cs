/*
 * HMI connection over a serial link that always opens at 9600 baud, identifies the device, and
 * then moves to a target baud rate. The target is either the configured rate or, when that is 0, a
 * default chosen by device type. For NX devices the device is first told the new rate through a
 * serial channel object, and the code pauses 100 ms. After that the local serial link changes
 * rate, and the protocol reconnects using the timeout from the last reconnect. _currentBaudRate
 * tracks the rate the local link is known to run at, so asking for the current rate again does
 * nothing.
 */
using GARDEZO.Core.Common.Identification;
using GARDEZO.Device.NXBase.Transport;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.IoC.DeviceConnector.Connection
{
    public class SerialHmiConnection : HmiConnectionBase, ISerialConnection
    {
        private const int InitialBaudRate = 9600;

        /// <summary>
        /// A value of 0 means CheckBaudrate picks a rate from the identified device type.
        /// </summary>
        private readonly int _baudrate;
        private readonly ISerialDataLink _serialDataLink;
        /// <summary>
        /// This is saved in DoReConnect so that a later public ChangeBaudRate can reconnect with
        /// the same budget; it is 0 before the first reconnect.
        /// </summary>
        private int _lastTimeout;
        /// <summary>
        /// This is updated only when the serial link accepts a new rate, and it is reset to 9600
        /// whenever the link is reopened.
        /// </summary>
        private int _currentBaudRate = InitialBaudRate;

        public SerialHmiConnection(int baudRate, ISerialDataLink serialDataLink, IAsyncDeviceProtocol asyncDeviceProtocol, ICurrentTask currentTask, int connectingTimeout, int hmiMessageTimeout, ILogger logger)
            : base(serialDataLink, asyncDeviceProtocol, null, currentTask, connectingTimeout, hmiMessageTimeout, logger)
        {
            _baudrate = baudRate;
            _serialDataLink = serialDataLink;
        }

        /// <summary>
        /// A serial channel object is built only for NX devices. For any other type, only the local
        /// serial port changes rate, and the device side is not told.
        /// </summary>
        public bool ChangeBaudRate(int baudRate)
        {
            ISerialChannelObject serialChannelObject = null;
            if(IsNxDevice)
            {
                serialChannelObject = new NXSerialChannelObject(SyncDeviceProtocol, Logger, false);
            }
            // CheckBaudrate uses DeviceType, so this needs a completed identification; before
            // that, a baud rate of 0 falls through to the type default.
            return ChangeBaudRate(CheckBaudrate(baudRate, DeviceType), serialChannelObject);
        }

        #region Protected members

        protected override void DoReConnect(int timeout)
        {
            _lastTimeout = timeout;
            Logger.InfoWithFormat("Initializing communication with baud rate {0}", InitialBaudRate);
            // The link is opened at the fixed initial rate so that the device can be reached
            // before its type and target rate are known.
            _serialDataLink.Connect(InitialBaudRate);
            // Reopening the link puts it back at 9600, so the tracked rate must be reset to match,
            // or the later change could be skipped wrongly.
            _currentBaudRate = InitialBaudRate;
            ConnectAndIdentify(timeout);

            // The bool result is discarded here; a failed reconnect still surfaces as the
            // IOException thrown by Connect.
            ChangeBaudRate(_baudrate);
        }

        #endregion

        #region Private members

        /// <summary>
        /// A non-zero rate is returned unchanged whatever the device. Only 0 is mapped: for
        /// example, 0 with NXP gives 115200, 0 with V100 gives 460800, and 0 with an unlisted type
        /// gives 9600.
        /// </summary>
        private int CheckBaudrate(int baudrate, DeviceType deviceType)
        {
            if (baudrate != 0)
            {
                return baudrate;
            }

            switch (deviceType)
            {
                case DeviceType.V100:
                    return 460800;
                case DeviceType.NXS:
                case DeviceType.NXP:
                    return 115200;
                case DeviceType.V20:
                    return 57600;
                default:
                    return InitialBaudRate;
            }
        }

        private bool ChangeBaudRate(int baudRate, ISerialChannelObject serialChannelObject)
        {
            // For example, a target of 9600 right after DoReConnect returns true without touching
            // the device, the link or the protocol.
            if (baudRate == _currentBaudRate)    //Current baud rate needs no change
            {
                return true;
            }
            Logger.InfoWithFormat("Changing baud rate from {0} to {1}.", _currentBaudRate, baudRate);
            if (serialChannelObject != null)
            {
                // A rate that matches none of the cases below leaves Br9600 selected for the
                // device, while the local link is still asked for the requested rate.
                var selectBaudRate = BaudRate.Br9600;

                switch (baudRate)
                {
                    case 1200:
                        selectBaudRate = BaudRate.Br1200;
                        break;
                    case 2400:
                        selectBaudRate = BaudRate.Br2400;
                        break;
                    case 4800:
                        selectBaudRate = BaudRate.Br4800;
                        break;
                    case 9600:
                        selectBaudRate = BaudRate.Br9600;
                        break;
                    case 14400:
                        selectBaudRate = BaudRate.Br14400;
                        break;
                    case 19200:
                        selectBaudRate = BaudRate.Br19200;
                        break;
                    case 38400:
                        selectBaudRate = BaudRate.Br38400;
                        break;
                    case 57600:
                        selectBaudRate = BaudRate.Br57600;
                        break;
                    case 115200:
                        selectBaudRate = BaudRate.Br115200;
                        break;
                    case 230400:
                        selectBaudRate = BaudRate.Br230400;
                        break;
                    case 460800:
                        selectBaudRate = BaudRate.Br460800;
                        break;
                }

                Logger.DebugWithFormat("Changing device baud rate to {0} through serial channel.", baudRate);
                // The device is switched before the local port, because after the port changes,
                // the old-rate channel to the device is gone.
                serialChannelObject.SetBaudRate(selectBaudRate);  //change baud rate of the device
                // This gives the device time to apply the new rate before the local link changes.
                CurrentTask.Delay(100); 
            }

            // The tracked rate moves only if the link reports success; on false, the old value
            // stays.
            var rValue = _serialDataLink.ChangeBaudRate(baudRate);
            if (rValue)
            {
                _currentBaudRate = baudRate;
            }
            // The protocol is reconnected whether or not the rate change succeeded, and a new
            // synchronous wrapper is built. If it does not reach Connected within the last
            // timeout, this throws IOException.
            Connect(_lastTimeout);
            return rValue;
        }
        #endregion
    }
}
