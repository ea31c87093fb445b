/*
 * Implements a request/response file-transfer protocol over an IMessageChannel, used to read,
 * write, delete and count files on a remote device by file type and numeric id. Each request is
 * built as a FileTransferTelegram and sent through SendReceive, Send or Receive, which all take
 * _lock so only one exchange runs at a time. Replies arrive on the channel's receive thread in
 * _channel_DataReceived. There they are queued in _receiverBuffer and signalled through the _mutex
 * event, which the waiting call resets when it returns. ReceiveTelegram joins multi-chunk replies,
 * and ReadFile and WriteFile loop over a file on top of these helpers. Connect must be called
 * before any request so the channel has a link to transmit over.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GARDEZO.Common.Utils.Conversion;
using WLCP.Core.Connection;
using WLCP.Core.Logger;

namespace WLCP.Adapter.Device.GARDEZO.FileTransfer
{
    public class FileTransferProtocol : IFileTransferProtocol
    {
        #region Fields
        /// <summary>
        /// _lock serializes whole exchanges. _receiverBuffer is locked separately because the
        /// receive thread enqueues into it while a caller holds _lock.
        /// </summary>
        private readonly object _lock = new object();
        private readonly IMessageChannel _channel;
        private readonly ILogger _logger;
        private readonly bool _isLittleEndian;
        /// <summary>
        /// Replies parsed on the channel's thread wait here in arrival order until a caller
        /// dequeues them.
        /// </summary>
        private readonly Queue<FileTransferTelegram> _receiverBuffer;
        private FileTransferTelegram _lastSentMessage;
        /// <summary>
        /// Set by each arrival and reset after each wait, so a waiting call wakes as soon as a
        /// chunk is queued.
        /// </summary>
        private readonly ManualResetEvent _mutex;
        /// <summary>
        /// Number of file bytes per write telegram in WriteFile; defaults to 32000.
        /// </summary>
        private readonly int _chunkSize;

        /// <summary>
        /// Retry cap for timed-out receives in ReceiveTelegram and ReadFile.
        /// </summary>
        private const byte MaxFailCount = 5;

        #endregion Fields
        #region Constructor

        public FileTransferProtocol(IMessageChannel channel, ILogger logger, bool isLittleEndian = true, int chunkSize=32000)
        {
            _channel = channel;
            _logger = logger;
            _isLittleEndian = isLittleEndian;
            _mutex = new ManualResetEvent(false);
            // Subscribing in the constructor means replies are captured from the moment the
            // channel starts delivering.
            _channel.DataReceived += _channel_DataReceived;
            _chunkSize = chunkSize;
            _receiverBuffer = new Queue<FileTransferTelegram>();
        }

        #endregion Constructor

        #region PrivateMethods

        /// <summary>
        /// Runs on the channel's receive thread. Each received chunk is parsed as a telegram
        /// starting with a header in the protocol's byte order, queued, and the event is set to
        /// wake whichever Receive or SendReceive is waiting.
        /// </summary>
        private void _channel_DataReceived(IMessageChannel sender, byte[] message)
        {
            var telegram = new FileTransferTelegram(message, 0, 0, true, _isLittleEndian);
            lock (_receiverBuffer)
                _receiverBuffer.Enqueue(telegram);
            _lastSentMessage = null;
            _mutex.Set();
        }

        public void Connect(string ip, int port = 5002, int timeout = 5000)
        {
            _channel.Connect(ip, port, timeout);
        }

        /// <summary>
        /// Transmits, then blocks up to timeout (10 s by default) for a reply. Returns the oldest
        /// queued telegram, or null if nothing was queued by then.
        /// </summary>
        private FileTransferTelegram SendReceive(FileTransferTelegram telegram, int timeout = 10000)
        {
            lock (_lock)
            {
                try
                {
                    _channel.Transmit(telegram.AsBinary);
                    _lastSentMessage = telegram;
                    _mutex.WaitOne(timeout);
                    lock (_receiverBuffer)
                        return _receiverBuffer.Count > 0 ? _receiverBuffer.Dequeue() : null;
                }
                finally
                {
                    // Reset in finally so the next wait starts unsignalled even if the dequeue
                    // throws.
                    _mutex.Reset();
                }
            }
        }

        /// <summary>
        /// Transmits without waiting; any reply is collected by a later Receive.
        /// </summary>
        private void Send(FileTransferTelegram telegram)
        {
            lock (_lock)
            {
                _channel.Transmit(telegram.AsBinary);
                _lastSentMessage = telegram;
            }
        }

        /// <summary>
        /// Waits up to timeout for an arrival without transmitting. Used to collect replies after
        /// Send and the follow-up chunks of a long reply.
        /// </summary>
        private FileTransferTelegram Receive(int timeout=1000)
        {
            lock (_lock)
            {
                try
                {
                    var signalled = _mutex.WaitOne(timeout);
                    lock (_receiverBuffer)
                        return signalled || _receiverBuffer.Count > 0 ? _receiverBuffer.Dequeue() : null;
                }
                finally
                {
                    _mutex.Reset();
                }
            }
        }
        
        /// <summary>
        /// Queries file-system statistics. The reply payload holds the file count in byte 0, used
        /// bytes in bytes 1-4 and allocated bytes in bytes 5-8. The uints are decoded with
        /// BitConverter in host byte order, not with _isLittleEndian. Throws TimeoutException when
        /// no reply arrives within 10 s.
        /// </summary>
        public void GetStatus(out byte totalNumberOfFiles,
            out uint totalSizeUsed,
            out uint totalSizeAllocated)
        {
            var getFileSystemStats = new FileTransferTelegram(null, 0, 0, true, _isLittleEndian)
            {
                OpCode = FileTransferOpcode.FileTransferGetFileSystemStats
            };

            var telegram = SendReceive(getFileSystemStats);
            if (telegram == null)
                throw new TimeoutException("Timeout when fetching file system status");

            totalNumberOfFiles = telegram.MessageData[0];
            totalSizeUsed = BitConverter.ToUInt32(telegram.MessageData, 1);
            totalSizeAllocated = BitConverter.ToUInt32(telegram.MessageData, 5);
        }

        /// <summary>
        /// Reassembles one reply that may span several channel chunks. The first chunk's header
        /// gives PayLoadSize, and the bytes after that header start the data. Each later chunk is
        /// appended whole until the declared size is reached or five receives have timed out. For
        /// example, PayLoadSize 5000 with a 2048-byte first chunk yields 2032 bytes, and chunks of
        /// 2048 and 920 complete it. The result goes to Payload and can be shorter than declared if
        /// the retries run out.
        /// </summary>
        private FileTransferTelegram ReceiveTelegram(int timeout=1000)
        {
            // First check if we should expect multiple frames only from telegram header 
            var telegram = Receive(timeout);
            if (telegram == null)
                return null;

            var dataLength = telegram.PayLoadSize;

            // There is no payload at all -> no need for further processing
            if (dataLength == 0)
                return telegram;

            // Start data payload in the buffer. Rest of the data (if any) is yet to be received
            var data = telegram.RawDataWithoutHeader;
            var remainingLength = data.Length;
            var failed = 0;

            while(remainingLength < dataLength && failed < MaxFailCount)
            {
                var nextFrame = Receive(timeout);
                if (nextFrame == null)
                {
                    // Each miss lengthens the next wait, e.g. 1000, 1150, 1300 ms.
                    timeout += 150;
                    failed++;
                }
                else
                {
                    data = CustomBitConverter.Combine(data, nextFrame.RawData);
                    remainingLength += nextFrame.RawData.Length;
                }
            }

            telegram.Payload = data;
            return telegram;
        }

        /// <summary>
        /// Reads a whole file. The ReadStart reply must be Ok and carries the file size in its
        /// first four payload bytes (BitConverter, host order). ReadContinue requests then pull
        /// reassembled chunks until that many bytes are collected. Returns the last status seen;
        /// file stays null if the start is refused or times out.
        /// </summary>
        public FileTransferStatusCode ReadFile(FileType type, byte number, CancellationToken token, out byte[] file)
        {
            file = null;

            try
            {
                var readRequest = new FileTransferTelegram(null, 0, 0, true, _isLittleEndian)
                {
                    OpCode = FileTransferOpcode.FileTransferReadStart,
                    FileId = number,
                    FileType = (byte)type,
                    Status = FileTransferStatusCode.Ok
                };

                var response = SendReceive(readRequest);
                if (response == null)
                    return FileTransferStatusCode.ServerReadTimeout;

                var status = response.Status;
                if (response.MessageData == null || status != FileTransferStatusCode.Ok)
                    return status;

                var fileSize = BitConverter.ToUInt32(response.MessageData, 0);
                var receivedBytes = 0;
                var failed = 0;
                var isLastTelegram = response.OpCode == FileTransferOpcode.FileTransferEot;
                while (receivedBytes < fileSize)
                {
                    // A ReadContinue is always sent before the first chunk. Afterwards one is sent
                    // only until a telegram marked last has been seen; later iterations just wait
                    // for chunks already under way.
                    if (!isLastTelegram || receivedBytes == 0)
                    {
                        var next = new FileTransferTelegram
                        {
                            OpCode = FileTransferOpcode.FileTransferReadContinue,
                            FileId = number,
                            FileType = (byte)type,
                            Status = FileTransferStatusCode.Ok
                        };

                        Send(next);
                    }

                    var telegram = ReceiveTelegram();
                    if (telegram == null)
                    {
                        // failed is never reset, so the sixth timed-out chunk across the whole
                        // read throws.
                        if (failed == MaxFailCount)
                            throw new Exception("Could not get all the data!");
                        failed++;
                        continue;
                    }

                    status = telegram.Status;
                    if (status == FileTransferStatusCode.OperationFailed)
                        throw new Exception("File reading failed. Read start not called.");
                    // Opcode 0 marks the final data telegram, after which no more ReadContinue
                    // requests are sent.
                    if (telegram.OpCode == 0)
                        isLastTelegram = true;

                    var receivedData = telegram.Payload;
                    if (receivedData != null && receivedData.Length != 0)
                    {
                        // Trims bytes beyond the announced size, e.g. fileSize 1000 with 900
                        // received and a 200-byte chunk keeps only 100.
                        if (receivedBytes + receivedData.Length > fileSize)
                            Array.Resize(ref receivedData, (int)(fileSize - receivedBytes));
                        receivedBytes += receivedData.Length;
                        file = file == null ? receivedData : CustomBitConverter.Combine(file, receivedData);
                    }
                }
                return status;
            }
            catch (TimeoutException)
            {
                return FileTransferStatusCode.ServerWriteTimeout;
            }
        }

        /// <summary>
        /// Writes a file. WriteStart announces the size, and its reply must be Ok and echo the
        /// WriteStart opcode. The data then goes out in _chunkSize pieces as raw telegrams without
        /// a header, each followed by a wait of up to 15 s for the device's reply. Cancelling
        /// between pieces deletes the partial file on the device. Returns the device's error
        /// status, OperationCancelled, ServerWriteTimeout, or the WriteStart status once the loop
        /// ends.
        /// </summary>
        public FileTransferStatusCode WriteFile(FileType type, byte number, byte[] data, CancellationToken token)
        {
            try
            {
                var responseTelegram = SendWriteStartRequest(type, number, data.Length, token);
                if(responseTelegram == null)
                    return FileTransferStatusCode.ServerWriteTimeout;

                var status = responseTelegram.Status;
                if (status != FileTransferStatusCode.Ok)
                    return status;

                if (responseTelegram.OpCode != FileTransferOpcode.FileTransferWriteStart)
                    throw new Exception("Invalid operation code in write start response!");
                
                const int defaultTimeout = 15000;
                var sendBytes = _chunkSize;
                var index = 0;
                var sentBytes = 0;

                while (index < data.Length)
                {
                    if (token.IsCancellationRequested)
                    {
                        DeleteFile(type, number);
                        return FileTransferStatusCode.OperationCancelled;
                    }

                    // Shrinks the last piece to what remains, e.g. with 70000 bytes and 32000-byte
                    // chunks, index 64000 sends 6000 bytes.
                    if (data.Length - index < sendBytes)
                        sendBytes = data.Length - index;

                    var chunk = CustomBitConverter.ToByteArray(data, index, sendBytes);

                    // useHeader false makes AsBinary return the chunk bytes exactly, with no
                    // 16-byte header.
                    var telegram = new FileTransferTelegram(chunk, 0, 0, false);
                    
                    Send(telegram);
                    sentBytes += sendBytes;

                    var response = Receive(defaultTimeout);
                    // No reply within 15 s: loop again with index unchanged.
                    if (response == null)
                        continue;

                    // Client cleared the buffer fully?
                    if (response.Status != FileTransferStatusCode.Ok)
                        return response.Status;

                    // Opcode 0 or WriteContinue is treated as completion and ends the loop.
                    if (response.OpCode == 0
                        || response.OpCode == FileTransferOpcode.FileTransferWriteContinue)
                    {
                        break;
                    }
                    
                    // Client wants a retransmit from given index (bytes actually in the simulator)
                    index = (int)BitConverter.ToUInt32(response.MessageData, 0);
                    var waitedTime = 0;

                    // Client has not handled the received data fully. Wait for client to clear its buffer and
                    // send a valid response telegram, which is usually sent immediately after clearing the buffer.
                    // If we do not receive packets at all from the client, we abort after 5 minutes (300 seconds)
                    while (index < sentBytes)
                    {
                        if (token.IsCancellationRequested)
                        {
                            DeleteFile(type, number);
                            return FileTransferStatusCode.OperationCancelled;
                        }

                        response = Receive(100);
                        if (response == null)
                        {
                            if (waitedTime >= 5 * 60 * 1000 /*300000 ms = 5min wait*/)
                                return FileTransferStatusCode.ServerWriteTimeout;
                            waitedTime += 100;
                        }
                        else
                        {
                            // Each reply updates the reported position, and the wait ends once it
                            // reaches sentBytes.
                            index = (int)BitConverter.ToUInt32(response.MessageData, 0);
                        }
                    }
                }
                return status;
            }
            catch (TimeoutException)
            {
                return FileTransferStatusCode.ServerWriteTimeout;
            }
        }

        /// <summary>
        /// Returns the device's status, or ServerReadTimeout if no reply comes within 10 s. The
        /// default constructor encodes the header little-endian regardless of _isLittleEndian.
        /// </summary>
        public FileTransferStatusCode DeleteFile(FileType type, byte number)
        {
            var telegram = new FileTransferTelegram
            {
                OpCode = FileTransferOpcode.FileTransferDeleteFile,
                FileId = number,
                FileType = (byte)type
            };

            var response = SendReceive(telegram);
            return response?.Status ?? FileTransferStatusCode.ServerReadTimeout;
            
        }

        /// <summary>
        /// Returns byte 0 of the reply payload as the result, or -1 when no reply arrives.
        /// </summary>
        public int DeleteAll()
        {
            var telegram = new FileTransferTelegram {OpCode = FileTransferOpcode.FileTransferDeleteAll};
            var response = SendReceive(telegram);
            return response?.MessageData[0] ?? -1;
        }

        /// <summary>
        /// Sends the timeout as a four-byte payload in host byte order. Returns the device's
        /// status, or ServerReadTimeout when no reply arrives.
        /// </summary>
        public FileTransferStatusCode SetTimeout(uint timeout)
        {
            var timeoutBytes = BitConverter.GetBytes(timeout);
            var telegram = new FileTransferTelegram(null, 0, timeoutBytes.Length)
            {
                OpCode = FileTransferOpcode.FileTransferSetWaitTimeout,
                MessageData = timeoutBytes
            };

            var response = SendReceive(telegram);
            return response?.Status ?? FileTransferStatusCode.ServerReadTimeout;
        }
        #endregion PrivateMethods

        /// <summary>
        /// Half of the 100 file slots, i.e. 50.
        /// </summary>
        public int MaxBackupCount => MaxFileCount / 2;

        public int MaxFileCount => 100;

        /// <summary>
        /// Derives an index from the device's file count on a worker thread, treating files as
        /// pairs. A count of 0 gives 0, counts 2-3 give 2 and counts 100-101 give 50. Other counts
        /// give half the count plus its remainder, e.g. 7 gives 3 + 1 = 4. Any failure, such as the
        /// GetStatus timeout, is logged and yields -1.
        /// </summary>
        public async Task<int> FindFreeIndexAsync()
        {
            return await Task.Run(() =>
            {
                try
                {
                    int fileCount = GetFileCount();
                    var backupCount = fileCount / 2;
                    if (backupCount == MaxBackupCount)
                        return MaxBackupCount;
                    if (fileCount == 0)
                        return 0;
                    if (backupCount == 1)
                        return 2;
                    var modulo = fileCount % 2;
                    return backupCount + modulo;
                }
                catch (Exception e)
                {
                    _logger.Error("Could not calculate file index", e);

                    return -1;
                }
            });

        }

        /// <summary>
        /// True while fewer than 99 files exist; each read queries the device.
        /// </summary>
        public bool HasSpace => GetFileCount() < MaxFileCount-1;
        public int GetFileCount()
        {
            GetStatus(out var totalNumberOfFiles, out var totalSizeUsed, out var totalSizeAllocated);
            return totalNumberOfFiles;
        }

        /// <summary>
        /// Disposes the channel and drops any unread replies.
        /// </summary>
        public void Dispose()
        {
            _channel?.Dispose();
            _receiverBuffer.Clear();
        }

        /// <summary>
        /// Cancellation is checked only before sending. A cancelled request yields a local telegram
        /// with OperationCancelled, which WriteFile passes back through its status check.
        /// </summary>
        private FileTransferTelegram SendWriteStartRequest(FileType type, byte number, int fileSize, CancellationToken token)
        {
            var timeout = CalculateStartTimeout(fileSize);
            var bytes = BitConverter.GetBytes(fileSize);
            var TelegramToSend = new FileTransferTelegram(null, 0, bytes.Length, true, _isLittleEndian)
            {
                FileType = (byte)type,
                FileId = number,
                OpCode = FileTransferOpcode.FileTransferWriteStart,
                MessageData = bytes,
            };
            if (token.IsCancellationRequested)
                return new FileTransferTelegram
                {
                    Status = FileTransferStatusCode.OperationCancelled
                };

            return SendReceive(TelegramToSend, timeout);
        }

        /// <summary>
        /// The start-reply timeout grows with file size: 20000 ms per full 25600-byte chunk plus
        /// 20000 ms per full MiB, with a floor of 20000 ms. For example, 100000 bytes gives 3
        /// chunks and 60000 ms. 2000000 bytes gives 78 chunks plus 1 MiB, so 79 × 20000 = 1580000
        /// ms.
        /// </summary>
        private static int CalculateStartTimeout(int arrayLength)
        {
            // Give less than one 25600 byte chunk 20 seconds, otherwise 20 seconds for each chunk and each megabyte
            const int minTimeout = 20000;
            const int chunkSize = 100 * 256;
            const int megaByteChunk = 1048576;
            var cycles = arrayLength / chunkSize;
            return cycles == 0 ? minTimeout : minTimeout * (cycles + arrayLength / megaByteChunk); 
        }
    }
}
