/*
 * Sends command telegrams to a frequency converter over a message channel and blocks until the
 * reply has been assembled from the channel's DataReceived callbacks. Each command takes _lock,
 * clears the shared receive buffer, turns on _readstate, transmits, then waits on a
 * ManualResetEvent. The callback sets that event once a full parameter reply or the requested
 * number of file blocks has arrived. The callback writes into _lastResponse or _lastFileResponse,
 * which the waiting command then reads. While no command is waiting, _readstate is false and
 * incoming bytes are discarded.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using GARDEZO.Core.Transport.FC.Protocol;
using GARDEZO.Communication.FC.Model;
using GARDEZO.Core.Transport.FC.FileSystem;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Communication.FC
{
    public class FcProtocol : IFcProtocol
    {
        //
        // Members
        //
        private IMessageChannel _messageChannel;

        private readonly ILogger _logger;
        /// <summary>
        /// Signalled by the receive callback when a reply is complete, and reset in each command's
        /// finally block so it starts unsignalled for the next command.
        /// </summary>
        private readonly ManualResetEvent _mutex;

        private IParameterResponseBlock _lastResponse;
        /// <summary>
        /// Filled block by block during a binary command; ExecuteBinaryCommand returns this same
        /// list instance, and the next binary command clears it.
        /// </summary>
        private IList<GARDEZO.Core.Transport.FC.FileSystem.IFileBlock> _lastFileResponse = new List<GARDEZO.Core.Transport.FC.FileSystem.IFileBlock>();
        private IFileRequestBlock _lastFileRequest;
        /// <summary>
        /// Serializes the two command methods, which share the receive buffer, the event, the burst
        /// count and the result fields.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Holds the bytes of a reply that is not yet complete, across several DataReceived calls.
        /// </summary>
        private readonly List<byte> _receiveBuffer = new List<byte>();
        /// <summary>
        /// Number of file blocks the current binary command waits for before the event is set.
        /// </summary>
        private byte _noOfTelegramsInBurst;

        /// <summary>
        /// True only while a command is waiting; the receive callback drops all data when it is
        /// false.
        /// </summary>
        private volatile bool _readstate;

        /// <summary>
        /// 48 bytes appended after every binary command's data before it is transmitted.
        /// </summary>
        private readonly byte[] _junkData = new byte[]
            {
                255, 255, 255, 255, 255, 255, 255, 255, 255, 255,
                255, 255, 255, 255, 255, 255, 255, 255, 255, 255,
                255, 255, 255, 255, 255, 255, 255, 255, 255, 255,
                255, 255, 255, 255, 255, 255, 255, 255, 255, 255,
                255, 255, 255, 255, 255, 255, 255, 255,
            };

        /// <summary>
        /// Used, in milliseconds, whenever a caller passes a timeout of zero or less.
        /// </summary>
        private const int DefaultTimeout = 4000;

        //
        // Construction
        //
        public FcProtocol(IMessageChannel dataLink, ILogger logger)
        {
            _logger = logger;
            _mutex = new ManualResetEvent(false);
            _messageChannel = dataLink;
            // Subscribed at once, but received data is only kept while a command has set
            // _readstate.
            _messageChannel.DataReceived += _communicationLink_DataReceived;
        }

        //
        // DataLink received
        //
        private void _communicationLink_DataReceived(IMessageChannel sender, byte[] message)
        {
            if (!_readstate)
            {
                // Drop
                return;
            }

            // Append received data
            _receiveBuffer.AddRange(message);

            // A buffer starting with 0x03 is parsed as a burst of file telegrams; anything else is
            // treated as one parameter reply.
            if (_receiveBuffer[0] == 0x03)
            {
                var intBuf = _receiveBuffer.ToArray();
                _receiveBuffer.Clear();
                McTelegram telegram = new McTelegram(intBuf);

                switch (telegram.Type)
                {
                    case McTelegram.TelegramType.FileTelegram:
                        var position = 0;
                        // Walks consecutive blocks, each of which needs its length byte at
                        // position+1 plus that many and two more bytes present; position then
                        // advances by the block's TelegramByteLength. A trailing partial block is
                        // copied back into _receiveBuffer so that the next callback appends to it.
                        while ((intBuf.Length - position) > 0)
                        {
                            if ((intBuf.Length - position) >= 2)
                            {
                                if ((intBuf.Length - position) >= (intBuf[position + 1] + 2))
                                {
                                    var fileBlock = new FileBlock(intBuf, position);
                                    _lastFileResponse.Add(fileBlock);
                                    position = position + fileBlock.TelegramByteLength;
                                }
                                else
                                {
                                    // in wait
                                    _receiveBuffer.AddRange(GARDEZO.Common.Utils.Conversion.CustomBitConverter.ToByteArray(intBuf, position, intBuf.Length - position));
                                    break;
                                }
                            }
                            else
                            {
                                // in wait
                                _receiveBuffer.AddRange(GARDEZO.Common.Utils.Conversion.CustomBitConverter.ToByteArray(intBuf, position, intBuf.Length - position));
                                break;
                            }
                            
                        }
                        // Only an exact match with the burst count wakes the waiter; otherwise
                        // ExecuteBinaryCommand waits out its timeout and returns whatever arrived.
                        if (_lastFileResponse.Count == _noOfTelegramsInBurst)
                        {
                            _mutex.Set();
                        }
                        break;
                    default:
                        // Raised on the thread that invoked DataReceived, not in the waiting
                        // command.
                        throw new NotImplementedException($"Telegram type {telegram.Type.ToString()} not implemented");
                }
            }
            else
            {
                // Default length
                int requiredLength = 16;
                // Try to determine true length
                if (_receiveBuffer.Count > 1)
                {
                    // Reply length is byte 1 plus two when byte 1 exceeds 14, else 16. For
                    // example, byte 1 = 20 needs 22 bytes and byte 1 = 10 needs 16; until then
                    // bytes keep accumulating.
                    if (_receiveBuffer[1] > 14)
                    {
                        requiredLength = _receiveBuffer[1] + 2;
                    }
                }

                if (_receiveBuffer.Count >= requiredLength)
                {
                    // The whole buffer is passed, so any bytes beyond requiredLength become part
                    // of the block.
                    _lastResponse = new ParameterResponseBlock(_receiveBuffer.ToArray());
                    _receiveBuffer.Clear();
                    _mutex.Set();
                }
            }
        }

        //
        // IFcProtocol
        //
        public IParameterResponseBlock ExecuteParameterCommand(IParameterCommandBlock telegram, int timeoutInMs)
        {
            // Up to three attempts, with a checksum failure and a timeout each leading to another
            // try. After the third, TimeoutException is thrown even if the last failure was a
            // checksum error. Other exceptions propagate at once.
            const int maxNoOfTries = 3;
            for (int i = 0; i < maxNoOfTries; ++i)
            {
               try
               {
                    // Send command to frequency converter
                    var result = _ExecuteParameterCommand(telegram, timeoutInMs);

                    // Check received checksum
                    if ((result as ParameterResponseBlock).IsBccValid)
                    {
                        return result;
                    }

                    // Received block is faulty - try again
                    _logger.ErrorWithFormat("Fc telegram CRC error!");
                }
               catch (TimeoutException)
               {
                   // Retry
                    _logger.ErrorWithFormat("Fc telegram timed out");
                }
            }

            throw new TimeoutException($"FCProtocol ExecuteParameterCommand timed out {maxNoOfTries} times");
        }

        public IParameterResponseBlock _ExecuteParameterCommand(IParameterCommandBlock telegram, int timeoutInMs)
        {
            lock (_lock)
            {
                // Zero or negative selects DefaultTimeout; FcDataModelService always passes 0.
                if (timeoutInMs <= 0)
                {
                    timeoutInMs = DefaultTimeout;
                }

                _readstate = true;
                try
                {
                    _lastResponse = null;
                    // Cleared before transmitting so that leftovers from earlier traffic are not
                    // taken as this reply.
                    _receiveBuffer.Clear();

                    _logger.DebugWithFormat("Transmitting parameter command");

                    _messageChannel.Transmit(telegram.BinaryData);
                    Stopwatch sw = Stopwatch.StartNew();
                    // Returns when the callback sets the event or the timeout expires; the null
                    // check below tells which, since the wait's return value is not used.
                    _mutex.WaitOne(timeoutInMs);
                    sw.Stop();

                    if (_lastResponse == null)
                    {
                        throw new TimeoutException($"FCProtocol ExecuteParameterCommand timeout after {sw.ElapsedMilliseconds} ms.");
                    }

                    return _lastResponse;
                }
                finally
                {
                    // Runs on success, timeout and exception alike, so the event starts
                    // unsignalled and further bytes are dropped until the next command.
                    _mutex.Reset();
                    _readstate = false;
                }
            }
        }

        public IList<IFileBlock> ExecuteBinaryCommand(IFileSystemBlock telegram, byte noOfTelegramsInBurst = 10, int timeoutInMs = 0)
        {
            lock(_lock)
            {
                if (timeoutInMs <= 0)
                {
                    timeoutInMs = DefaultTimeout;
                }

                _readstate = true;
                _noOfTelegramsInBurst = noOfTelegramsInBurst;
                try
                {
                    _receiveBuffer.Clear();
                    _lastFileResponse.Clear();

                    _logger.DebugWithFormat("Transmitting binary command");

                    var dataToSend = GARDEZO.Common.Utils.Conversion.CustomBitConverter.Combine(telegram.BinaryData, _junkData);
                    _messageChannel.Transmit(dataToSend);

                    Stopwatch sw = Stopwatch.StartNew();
                    _mutex.WaitOne(timeoutInMs);
                    sw.Stop();

                    // One block is enough to count as success, so a partial burst after a timeout
                    // is returned without error.
                    if (_lastFileResponse.Count == 0)
                    {
                        throw new TimeoutException($"FCProtocol ExecuteBinaryCommand timeout after {sw.ElapsedMilliseconds} ms.");
                    }

                    return _lastFileResponse;
                }
                finally
                {
                    _mutex.Reset();
                    _readstate = false;
                }
            }    
        }

        public void Dispose()
        {
            // A second call returns here because the first set the channel to null.
            if (_messageChannel == null)
            {
                return;
            }

            _messageChannel.DataReceived -= _communicationLink_DataReceived;
            _messageChannel = null;
        }
    }
}
