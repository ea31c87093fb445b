/*
 * Exposes one serial port as a data link. Connect opens a SerialPortWrapper with the stored port
 * name and baud rate and hooks its events. Transmit writes bytes under a lock, and bytes read in
 * the port's receive event are passed on through the DataReceived event. Failures in transmit and
 * receive are logged, not thrown. ChangeBaudRate stores the new rate and reopens the port if it
 * was connected; Dispose closes it.
 */
using System;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.Communication.Serial
{
    public class SerialPort : ISerialDataLink, ISerialConnection
    {
        private SerialPortWrapper _serialPort;
        private readonly SerialPortSettings _settings;
        private readonly ILogger _logger;
        /// <summary>
        /// Serialises writes so concurrent Transmit calls do not interleave bytes on the line.
        /// </summary>
        private readonly object _lock = new object();

        public SerialPort(SerialPortSettings settings, ILogger logger)
        {
            _settings = settings;
            _logger = logger;
        }

        /// <summary>
        /// Returns without logging when no port is open.
        /// </summary>
        public virtual void Transmit(byte[] message)
        {
            try
            {
                if (_serialPort == null)
                {
                    return;
                }

                lock (_lock)
                {
                    // At 9600 baud, messages over 500 bytes are written in 500-byte chunks: 1200
                    // bytes go out as 500, 500 and 200.
                    if (message.Length > 500 & _settings.BaudRate == 9600)
                    {
                        int indexOffset = 0;
                        int bytesToSend;

                        do
                        {
                            const int MaxMessageSize = 500;
                            bytesToSend = MaxMessageSize;

                            if (message.Length - indexOffset < bytesToSend)
                            {
                                bytesToSend = message.Length - indexOffset;
                            }

                            _serialPort.Write(message, indexOffset, bytesToSend);
                            indexOffset = indexOffset + bytesToSend;

                        } while (indexOffset < message.Length);
                    }
                    else
                    {
                        _serialPort.Write(message, 0, message.Length);
                    }
                    
                }

                LogDebugInfo("Sent", message);
                
            }
            catch (Exception e)
            {
                // Write failures are only logged; the caller gets no sign that the message was not
                // sent.
                _logger.Error($"Serialport transmitting failed. {e.Message}");
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        public void Connect()
        {
            // Zero means use the baud rate from the settings.
            Connect(0);
        }

        public void Connect(int baudRate)
        {
            // Closing any existing port first unhooks its handlers, so a reconnect never leaves
            // two ports raising DataReceived.
            Disconnect();

            _serialPort = new SerialPortWrapper();
            _serialPort.DataReceived += _serialPort_DataReceived;
            _serialPort.ErrorReceived += _serialPort_ErrorReceived;
            _serialPort.PortName = _settings.PortName;
            // A non-zero argument overrides the settings for this connection only and is not
            // stored.
            _serialPort.BaudRate = baudRate != 0 ? baudRate : _settings.BaudRate;

            // If Open throws, the exception reaches the caller and State is not set to Connected.
            _serialPort.Open();
            State = DataLinkState.Connected;
        }

        public string Name => _settings.Name;

        public string ShortName => _settings.PortName;

        public DataLinkState State { get; private set; }

        /// <summary>
        /// The new rate is kept in the settings, so Name shows it and later Connect() calls use it.
        /// A connected port is reopened at once; otherwise the rate applies at the next connect.
        /// </summary>
        public bool ChangeBaudRate(int baudRate)
        {
            _logger.DebugWithFormat("Changing serial port board baud rate to {0}", baudRate);
            _settings.BaudRate = baudRate;

            if (State == DataLinkState.Connected)
            {
                Connect();
                return State == DataLinkState.Connected;
            }

            return true;
        }

        private void Disconnect()
        {
            if (_serialPort == null)
            {
                return;
            }

            // Handlers are removed before Close so this object stops handling the port's events,
            // and the using block disposes the wrapper. Clearing the field makes Transmit return
            // early.
            using (_serialPort)
            {
                _serialPort.DataReceived -= _serialPort_DataReceived;
                _serialPort.ErrorReceived -= _serialPort_ErrorReceived;
                _serialPort.Close();
                _serialPort = null;

                State = DataLinkState.Disconnected;
            }
        }

        private void _serialPort_ErrorReceived(object sender, System.IO.Ports.SerialErrorReceivedEventArgs e)
        {
            try
            {
                switch (e.EventType)
                {
                    // Only framing errors discard pending input; the other error types just fall
                    // through to the warning.
                    case System.IO.Ports.SerialError.Frame:
                        _serialPort.DiscardInBuffer();
                        break;
                    case System.IO.Ports.SerialError.RXParity:
                        break;
                    case System.IO.Ports.SerialError.RXOver:
                        break;
                    case System.IO.Ports.SerialError.Overrun:
                        break;
                    case System.IO.Ports.SerialError.TXFull:
                        break;
                }
                _logger.WarningWithFormat($"Serial error: {e.EventType}");
            }
            catch (Exception exception)
            {
                _logger.Error(exception.Message);
            }
        }

        private void _serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // Reads only what is buffered when the event fires.
                var toRead = _serialPort.BytesToRead;
                if (toRead == 0)
                {
                    return;
                }

                byte[] buffer = new byte[toRead];
                _serialPort.Read(buffer, 0, toRead);

                LogDebugInfo("Received", buffer);

                // Subscribers run on the thread that raised the port's receive event, not the
                // caller's thread.
                DataReceived?.Invoke(this, buffer);
            }
            catch (Exception exception)
            {
                 _logger.Error(exception.Message);
            }
        }

        /// <summary>
        /// Appends the length and each byte as two hex digits, for example "Sent [3]:  0A FF 01".
        /// </summary>
        private void LogDebugInfo(string info, byte[] frame)
        {
            if (frame != null)
            {
                info += $" [{frame.Length}]: ";
                foreach (var c in frame)
                {
                    info += $" {c.ToString("X2")}";
                }
            }
            _logger.Debug(info);
        }

        public virtual event DataReceived DataReceived;
    }

}
