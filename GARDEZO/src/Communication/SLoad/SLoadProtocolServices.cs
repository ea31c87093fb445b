/*
 * Drives a firmware download over the SLoad link by building binary command records and exchanging
 * them with the device through ISLoadSyncProtocol, which does all sending, reading and baud-rate
 * switching. SetBaudRate, ErasePool and ReadTargetId each send one record built by
 * SLoadRecord.MakeWelvoviaSrecord and judge the reply, with 0x30 as the byte accepted by
 * SetBaudRate and ErasePool. LoadRecord reads an image as text lines, converts each Motorola
 * S-record to the binary form, sends it and waits for its reply before the next line, reporting
 * progress through the callback. The class keeps no state besides the protocol and logger, so the
 * order of steps is left to the caller.
 */
using System;
using System.IO;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Transport.SLoad;
using GARDEZO.Core.Transport.SLoad.Update;

namespace GARDEZO.Communication.SLoad
{
    public class SLoadProtocolServices : ISLoadFirmwareFlashService
    {
        /// <summary>
        /// Budget and step for the extra wait after a 0x35 reply: each read waits up to 1000, and
        /// every read that neither accepts nor ends the wait spends 1000 of the 200000, so at most
        /// 200 reads happen.
        /// </summary>
        private const int MaxUploadDelay = 200000;
        private const int MaxUploadDelayStep = 1000;

        private readonly ILogger _logger;
        private readonly ISLoadSyncProtocol _protocol;

        public SLoadProtocolServices(ISLoadSyncProtocol protocol, ILogger logger)
        {
            _protocol = protocol;
            _logger = logger;
        }


        public bool Sync(int timeout)
        {
            return _protocol.Sync(timeout);
        }

        public bool SetBaudRate(int baudRate)
        {
            // The rate is sent divided by 100, high byte first: 115200 gives 1152 = 0x0480, so the
            // bytes are 0x04, 0x80; the rate must be a multiple of 100 and at most 6553500 to
            // survive the division and the two-byte field.
            var rateBytes = new byte[2];
            rateBytes[0] = (byte)((baudRate / 100) >> 8);
            rateBytes[1] = (byte)(baudRate / 100);

            //make baud rate record
            var cmd = SLoadRecord.MakeWelvoviaSrecord(0x30, 0x01, rateBytes);

            // The request goes out at the current rate and its reply is read at that rate; only
            // after the device answers 0x30 does the local side switch. 0x2710 is 10000.
            var res = _protocol.SendAndReceive(cmd, 0x2710);
            if (res != null && res == 0x30)
            {
                return _protocol.ChangeBaudRate(baudRate);
            }

            return false;
        }

        /// <summary>
        /// Returns 0 on success or a nonzero code chosen from the last reply byte, while
        /// cancellation is reported by throwing OperationCanceledException. With S7S8S9terminate
        /// false, every line is sent even after a termination record.
        /// </summary>
        public short LoadRecord(byte[] data, FirmwareUpdateProgress progress, FirmwareUpdatePhase phase,
                                CancellationToken cancellationToken,
                                bool S7S8S9terminate = true)
        {
            byte? ack = 0xCC;
            var lineCount = 0;
            var error = false;

            using (var stream = new MemoryStream(data))
            {
                if (!stream.CanRead)
                {
                    return 0x3ED;
                }

                // The total is counted in a separate pass so progress can report it before the
                // first line is sent; that pass skips the same blank or NUL-led lines as the loop
                // below.
                var totalLines = GetSrecordLines(data);
                progress?.Invoke(phase, lineCount, totalLines);

                using (var reader = new StreamReader(stream))
                {
                    var terminationFound = false;
                    var dataCount = 0;
                    while (!reader.EndOfStream)
                    {
                        lineCount++;
                        var sLine = reader.ReadLine();
                        // Blank lines and lines starting with a NUL character are skipped, though
                        // lineCount has already counted them.
                        if (string.IsNullOrEmpty(sLine) || sLine[0] == 0)
                        {
                            continue;
                        }

                        // convert motorola to welvovia load srecord
                        byte[] cmd = null;
                        // A line that fails to convert ends the load; ack is set to 0, which the
                        // final switch maps to 0x0CC.
                        if (SLoadRecord.ConvertMotorolaToWelvoviaSrecord(sLine, out cmd) != 0)
                        {
                            ack = 0;
                            error = true;
                            break;
                        }

                        // sLine[1] is the record type digit; types 7, 8 and 9 set
                        // terminationFound, which ends the loop once this line has been accepted,
                        // provided S7S8S9terminate is true.
                        switch (sLine[1])
                        {
                            case '0':
                            case '1':
                            case '5':
                            case '9':
                                if (sLine[1] == '9')
                                {
                                    terminationFound = true;
                                }

                                dataCount += (cmd.Length - 6) - 1; //cmd-length(2)
                                break;
                            case '2':
                            case '8':
                                if (sLine[1] == '8')
                                {
                                    terminationFound = true;
                                }

                                dataCount += (cmd.Length - 7) - 1;
                                break;
                            case '3':
                            case '7':
                                if (sLine[1] == '7')
                                {
                                    terminationFound = true;
                                }

                                dataCount += (cmd.Length - 8) - 1;
                                break;
                        }

                        // Each record is sent and its one reply byte awaited before the next line;
                        // null means no reply within the timeout.
                        ack = _protocol.SendAndReceive(cmd, 2000);
                        progress?.Invoke(phase, lineCount, totalLines);

                        // A 0x35 reply starts a longer wait that reads single bytes: 0x36 is
                        // turned into 0x30 so the record counts as accepted, while 0x34 or an
                        // exhausted budget leaves ack at 0x35, which fails the load with 0x0CD.
                        if (ack == 0x35)
                        {
                            var timeout = MaxUploadDelay;
                            var delayFound = false;
                            while (timeout > 0)
                            {
                                ack = _protocol.Read(MaxUploadDelayStep);
                                // A silent read only spends budget and skips the cancellation
                                // check, so a cancel during silence is seen when another byte
                                // arrives or the wait ends.
                                if (ack == null)
                                {
                                    timeout -= MaxUploadDelayStep;
                                    continue;
                                }
                                if (ack == 0x36)
                                {
                                    delayFound = true;
                                    ack = 0x30;
                                    break;
                                }

                                if (ack == 0x34)
                                    break;
                                timeout -= MaxUploadDelayStep;
                                if (cancellationToken.IsCancellationRequested)
                                {
                                    throw new OperationCanceledException("Flashing firmware cancelled");
                                }
                            }

                            if (!delayFound)
                                ack = 0x35;
                        }

                        // Only 0x30 and 0x33 pass this test; every other byte, and no reply at
                        // all, ends the load as an error. Example: a reply of 0x32 stops here and
                        // is returned as 0x0CA.
                        if (ack == null || ack >= 0x34 || ack == 0x31 || ack == 0x32 || ack < 0x30)
                        {
                            error = true;
                            _logger.InfoWithFormat("LoadRecord: break 1, ack={0}", ack);
                            break;
                        }

                        // Stops right after the termination record is accepted, reporting progress
                        // as the full total, so lines after it are never sent.
                        if (terminationFound && S7S8S9terminate)
                        {
                            progress?.Invoke(phase, totalLines, totalLines);
                            _logger.Info("LoadRecord: break 2");
                            break;
                        }

                        // Cancellation is checked once per line after its reply, so a cancel takes
                        // effect between records.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            throw new OperationCanceledException("Flashing firmware cancelled");
                        }
                    }
                }
            }

            if (!error)
            {
                return 0;
            }

            // Maps the final reply byte to a return code; a null ack and any unlisted byte, such
            // as the 0 set on a conversion failure, give 0x0CC.
            if (ack == null)
                return 0x0CC;
            switch (ack)
            {
                case 0x30:
                    return 0x0;
                case 0x32:
                    return 0x0CA;
                case 0x31:
                    return 0x0C9;
                case 0x34:
                    return 0x0CB;
                case 0x35:
                    return 0x0CD;
                default:
                    return 0x0CC;
            }
        }

        /// <summary>
        /// Counts non-blank lines that do not start with NUL, matching what LoadRecord skips, for
        /// use as the progress total.
        /// </summary>
        private static int GetSrecordLines(byte[] data)
        {
            var lineCount = 0;

            using (var stream = new MemoryStream(data))
            {
                using (var reader = new StreamReader(stream))
                {
                    //welvovia project format
                    while (!reader.EndOfStream)
                    {
                        var sLine = reader.ReadLine();
                        if (string.IsNullOrEmpty(sLine) || sLine[0] == 0) continue;
                        lineCount++;
                    }
                }
            }

            return lineCount;
        }

        public bool ErasePool(byte pool)
        {
            // Erase is a type '0' record with address 0x1000 and the pool number as its one data
            // byte; it gets a 60000 timeout, the longest used in this class.
            var message = SLoadRecord.MakeWelvoviaSrecord(0x30, 0x1000, new[] { pool });

            var res = _protocol.SendAndReceive(message, 60000);
            return res == 0x30;
        }

        public bool ReadTargetId(out ushort version, out ushort revision)
        {
            var message = SLoadRecord.MakeWelvoviaSrecord(0x30, 0x03, new byte[0]);

            _protocol.Send(message);
            // Up to 10 reply bytes are read one at a time with a 100 timeout each; a gap ends
            // reading early and leaves the rest zero, so a short reply fails the check below.
            var response = new byte[10];
            for (var i = 0; i < response.Length; i++)
            {
                var b = _protocol.Read(100);
                if (b == null)
                    break;
                response[i] = (byte)b;
            }

            // The reply must be an 'S','0' record with count 6 and address 0; version is bytes 5
            // and 6 high first, revision is byte 7. Example: 'S','0',6,0,0,0x01,0x02,0x03 gives
            // version 0x0102 and revision 3.
            if (response[0] == 'S' && response[1] == '0' && response[2] == 6 && response[3] == 0 && response[4] == 0)
            {
                version = (ushort)((response[5] << 8) + response[6]);
                revision = response[7];
                return true;
            }

            version = 0;
            revision = 0;
            return false;
        }
    }
}
