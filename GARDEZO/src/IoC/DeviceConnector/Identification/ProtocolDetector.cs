/*
 * Watches a data link for its first frame header and reports which protocol the device is
 * speaking. Received bytes build up in a buffer; on each arrival, bytes are dropped until a DLE,
 * then the byte after it is read: STX means HMI at once, while SYN counts toward M-Boot. On
 * detection the detector unsubscribes and raises ProtocolDetected with its name and the link,
 * which the subscriber then uses.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.IoC.DeviceConnector.Identification
{
    /// <summary>
    /// Serial communication protocol identifying device. Support for M-Boot and HMI protocols via serial port.
    /// </summary>
    public class ProtocolDetector : IDisposable
    {
        private readonly ILogger _logger;
        private IDataLink _datalink;

        public Protocol DetectedProtocol { get; private set; }

        /// <summary>
        /// Define serial communication protocols.
        /// </summary>
        private enum ProtocolSpecificCharacters
        {
            ACK = 0x06,
            NAK = 0x15,
            DLE = 0x10,
            SYN = 0x16,
            DC1 = 0x11,
            DC2 = 0x12,
            STX = 0x02
        }

        public string Name { get; private set; }

        public event ProtocolDetected ProtocolDetected;

        private readonly List<byte> _receiveBuffer = new List<byte>();
        /// <summary>
        /// Counts DLE SYN headers across calls; M-Boot is reported only from the fourth one, so a
        /// single stray pair is not enough.
        /// </summary>
        private int _mbootFramesReceived;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProtocolDetector(IDataLink datalink, string name, ILogger logger)
        {
            _datalink = datalink;
            Name = name;
            _logger = logger;
        }

        /// <summary>
        /// Start listening data received.
        /// </summary>
        public void StartListening()        
        {
            // Subscribing before Connect means data arriving as soon as the link opens reaches the
            // buffer.
            _datalink.DataReceived += _datalink_DataReceived;
            _datalink.Connect();
        }

        /// <summary>
        /// Event handler for serial port data received.
        /// </summary>
        private void _datalink_DataReceived(IMessageChannel sender, byte[] message)
        {
            foreach (var item in message)
            {
                _receiveBuffer.Add(item);
            }

            CheckBufferForFrames();            
        }
        
        /// <summary>
        /// Check received data what protocol it is.
        /// </summary>
        private void CheckBufferForFrames()
        {
            if (_receiveBuffer.Count == 0)
            {
                // Nothing to do
                return;
            }

            // Check frame characters
            while (_receiveBuffer[0] != (byte)ProtocolSpecificCharacters.DLE)
            {
                // Leading bytes are discarded until a DLE; for example, 41 10 02 leaves 10 02,
                // which is then read as an HMI header.
                _receiveBuffer.Remove(_receiveBuffer[0]);
                if (_receiveBuffer.Count == 0)
                {
                    return;
                }
            }

            // A lone DLE stays in the buffer until the next chunk brings the byte that follows it.
            if (_receiveBuffer.Count < 2)
            {
                return;
            }

            if (_receiveBuffer[1] == (byte)ProtocolSpecificCharacters.SYN)
            {
                _mbootFramesReceived++;
                if (_mbootFramesReceived > 3)
                {
                    IndicateProtocolDetection(Protocol.Mboot);
                }
            }
            else if (_receiveBuffer[1] == (byte)ProtocolSpecificCharacters.STX)
            {
                IndicateProtocolDetection(Protocol.Hmi);
            }
            // After a header is checked, the whole buffer is cleared, including bytes past the
            // first two, so each call checks at most one header.
            _receiveBuffer.Clear();
        }

        /// <summary>
        /// Indicate that protocol was detected.
        /// </summary>
        private void IndicateProtocolDetection(Protocol protocol)
        {
            DetectedProtocol = protocol;
            // Unsubscribing first stops further data reaching this detector once listeners take
            // over the link.
            _datalink.DataReceived -= _datalink_DataReceived;
            ProtocolDetected?.Invoke(Name, _datalink, protocol);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            if (_datalink == null)
                return;

            // Dispose also disposes the link, including one already handed to a ProtocolDetected
            // subscriber.
            _datalink.DataReceived -= _datalink_DataReceived;
            _datalink.Dispose();
        }
    }
}
