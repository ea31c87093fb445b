/*
 * Drives a device datalogger over a synchronous device protocol: it builds DLog, FlashObjectInfo
 * and InitVariable requests, sends them through the inherited Protocol, and treats a first
 * response byte of 0 as success. Trigger info is read first. Its start and end addresses then
 * drive ReadMem, which pulls device memory in blocks of at most 0xFB bytes. ParseSignals turns
 * those raw bytes into timed records, using the per-signal IEC types from the same info. NXLong
 * requests use their own leading bytes and error table, and support for them is probed once and
 * cached.
 */
using System;
using System.Linq;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Transport;
using GARDEZO.Device.NXBase.Transport;

namespace GARDEZO.Device.NXP.Datalogger.Transport
{
    public class NXPDataloggerObject : MessageTransportServiceBase, IDataloggerObject
    {
        private readonly ICurrentTask _currentTask;
        private readonly IReferenceFactory _referenceFactory;
        /// <summary>
        /// Status byte values. A response whose first byte equals CallOk counts as success in every
        /// check below.
        /// </summary>
        private const byte CallOk = 0;
        private const byte CallFailed = 1;
        private const byte WaitTimeout = 1;
        private const byte MessageArrived = 2;
        private const byte MessageSent = 3;
        /// <summary>
        /// Null until IsLongDataloggerSupported is first read, then holds the probed answer, so the
        /// device is asked at most once per instance.
        /// </summary>
        private bool? _isLongDataloggerSupported;

        public NXPDataloggerObject(ISyncDeviceProtocol protocol, ICurrentTask currentTask, IReferenceFactory referenceFactory, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
            _currentTask = currentTask;
            _referenceFactory = referenceFactory;
        }

        /// <summary>
        /// The first read sends a version request for NXLong. Any version above zero means
        /// supported; a failed or empty reply gives version 0 and so false.
        /// </summary>
        public bool IsLongDataloggerSupported => _isLongDataloggerSupported ?? (_isLongDataloggerSupported = (GetDataloggerVersion(DataloggerType.NXLong) > 0)).Value;

        public bool IsConnected()
        {
            return Protocol.State == ProtocolState.Connected;
        }

        public byte ReadTriggInfo(bool fromFlash, out NXPDataloggerTriggInfoStruct? result, DataloggerType type, int history = 0, uint version = 0xA4)
        {
            DeviceProtocolMessage message;
            // Payload chosen by case. NXLong ignores fromFlash, history and version. A flash read
            // appends history truncated to a byte (300 becomes 44). Otherwise the requested header
            // version byte is appended.
            var dataBytes =
                type == DataloggerType.NXLong   ? new byte[] {0x10, 0x0A} : 
                fromFlash      ? new byte[] { 0x0D, 0x0A, (byte)history } : 
                new byte[] { 0x0D, 0x04, (byte)version };

            var request = new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes);
            IDeviceProtocolMessage response = null;
            Protocol.SendRead(request, out response);

            var bytes = response.Data;
            // Only NXLong and flash replies carry a status prefix; the plain reply is unmarshalled
            // from offset 0.
            if (fromFlash || type == DataloggerType.NXLong)
            {
                if (bytes[0] != CallOk)
                {
                    if (type == DataloggerType.NXLong)
                    {
                        LogLongDataloggerError(bytes[0]);
                    }
                    else
                    {
                        // For flash reads the specific error code is in the third byte, and that
                        // byte is also what the method returns.
                        switch (bytes[2])
                        {
                            case 0xFD:
                                Logger.ErrorWithFormat("Invalid history number {0}", history);
                                break;
                            case 0xFE:
                                Logger.ErrorWithFormat("{0} flash buffer is currently being written to", history);
                                break;
                            case 0xFF:
                                Logger.ErrorWithFormat("{0} flash buffer is empty", history);
                                break;
                            default:
                                Logger.ErrorWithFormat("Unspeciefied error while reading {0} flash buffer", history);
                                break;
                        }
                    }

                    result = null;
                    return type == DataloggerType.NXLong ? bytes[0] : bytes[2];
                }

                // Skips the two leading bytes so the struct is unmarshalled from the payload.
                bytes = bytes.Slice(2, response.Data.Length);
            }

            var info = bytes.Unmarshal<NXPDataloggerTriggInfoStruct>();
            // Applied to every successful read, whatever IsLittleEndian is set to.
            info = info.SwapEndianness();
            result = info;
            return CallOk;
        }

        /// <summary>
        /// Only logs the code; the caller still returns it to its own caller.
        /// </summary>
        private void LogLongDataloggerError(byte error)
        {
            switch (error)
            {
                case 0xFE:
                    Logger.ErrorWithFormat("Cannot get settings/info because flash is currently being erased");
                    break;
                case 0xFD:
                    Logger.ErrorWithFormat("Cannot write/read settings/info because log data is currently being uploaded");
                    break;
                case 0xFC:
                    Logger.ErrorWithFormat("Unsupported long datalogger header version");
                    break;
                case 0xFB:
                    Logger.ErrorWithFormat("Failed to stop logging");
                    break;
                case 0xFA:
                    Logger.ErrorWithFormat("Missing license for long datalogger");
                    break;
                case 0xF9:
                    Logger.ErrorWithFormat("Error in signal settings (could not find index, unknown type, etc)");
                    break;
                case 0xF8:
                    Logger.ErrorWithFormat("Some other error in log settings (too large log length, too much data log, etc)");
                    break;
                case 0xF7:
                    Logger.ErrorWithFormat("Could not find header/info");
                    break;
                default:
                    Logger.ErrorWithFormat("Unspeciefied error");
                    break;
            }
        }

        public byte getObjectVersion(byte obj)
        {
            // Asks for info on one flash object; its version is read from the third response byte.
            var request = new DeviceProtocolMessage(ProtocolCommands.FlashObjectInfo, 0x00, 0x01, obj);
            IDeviceProtocolMessage response = null;
            Protocol.SendRead(request, out response);
            return response.Data[0x02];
        }

        public byte getObjectVersion(TransportObject obj)
        {
            return getObjectVersion((byte)obj);
        }

        /// <summary>
        /// Outcome of one block read. ErrorOutOfSync means the echoed address differed from the one
        /// requested, and ReadMemBlockRetry retries only on that value.
        /// </summary>
        public enum BlockStatus
        {
            Error = -1, 
            ErrorOutOfSync = 0,
            Ok = 1
        };

        public BlockStatus ReadMemBlock(byte debugObjVersion, uint address, int size, out byte[] result)
        {
            // BitConverter uses host byte order. On a little-endian host the index order 3..0
            // sends the address most-significant first (0x20001000 becomes 20 00 10 00). Only the
            // low 16 bits of size are sent.
            var bytesAddress = BitConverter.GetBytes(address);
            var bytesSize = BitConverter.GetBytes(size);

            var dataBytes = new byte[] {0x08, bytesAddress[3], bytesAddress[2], bytesAddress[1], bytesAddress[0], bytesSize[1], bytesSize[0], 0x01};

            // Debug objects below version 1 get the 7-byte form without the trailing 0x01 byte.
            if (debugObjVersion < 0x01)
                dataBytes = dataBytes.Slice(0, 7);

            var request = new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes);
            IDeviceProtocolMessage response = null;
            Protocol.SendRead(request, out response);

            // Version 0 replies carry no address echo, so the data is returned whole and
            // unchecked.
            if (debugObjVersion == 0x00)
            {
                result = response.Data;
                return BlockStatus.Ok;
            }

            // Check that returned block matches block requested
            var ret = new long[4];
            for (var i = 0; i < 4; i++)
                ret[i] = response.Data[i];

            // Rebuilds the big-endian echoed address from the first four bytes. Using long keeps
            // the shift by 24 from going negative when the top byte is 0x80 or more.
            if ((ret[0] << 24) + ( ret[1] << 16 ) + (ret[2] << 8) + ret[3] != address)
            {
                result = null;
                return BlockStatus.ErrorOutOfSync;
            }

            // The payload follows the four echoed address bytes.
            result = response.Data.Slice(4);
            return BlockStatus.Ok;
        }

        public BlockStatus ReadMemBlockRetry(byte debugObjVersion, uint address, int size, out byte[] result, int retries)
        {
            // retries is the total number of attempts, not extra ones. With 0 no request is sent
            // and ErrorOutOfSync is returned. Ok or Error ends the loop at once.
            for (var i = 0; i < retries; i++)
            {
                byte[] res = null;

                var status = ReadMemBlock(debugObjVersion, address, size, out res);

                if (status != BlockStatus.ErrorOutOfSync)
                {
                    result = res;
                    return status;
                }
            }

            result = null;
            return BlockStatus.ErrorOutOfSync;
        }

        public byte[] ReadMem(uint address, int size, int retries = 1)
        {
            // Fetched once per ReadMem, this version sets the request and reply format for every
            // block.
            var debugObjectVersion = getObjectVersion(TransportObject.NX_DEBUG_OBJECT);

            // Block size 0xFB (251). For example, size 600 is read as chunks of 251, 251 and 98
            // bytes.
            const uint blockSize = 0xfb;
            var offset = 0x00;

            var readBytes = new byte[size];

            while (offset < size)
            {
                var chunk = (uint)Math.Min(blockSize, size - offset);

                byte[] result = null;
                // Only a null result is acted on. A block still out of sync after all attempts is
                // replaced by zeros below, so the output always has size bytes.
                ReadMemBlockRetry(debugObjectVersion, (uint)(address + offset), (int)chunk, out result, retries);

                if (result == null)
                    result = new byte[chunk];
                Buffer.BlockCopy(result, 0, readBytes, offset, (int)chunk);
                offset += (int)chunk;
            }

            return readBytes;
        }

        public byte[] ReadMemFromInfo(NXPDataloggerTriggInfoStruct info)
        {
            // Reads the whole buffer between the info's start and end addresses, with one attempt
            // per block.
            return ReadMem((uint)info.start, info.end - info.start, 1);
        }

        public struct SignalRecord
        {
            public int line;
            public Int64 timeUs;
            public Double[] data;
        };

        /// <summary>
        /// Steps through the buffer one record at a time. Each non-zero signal type is decoded with
        /// IecTypeConverter, and each record gets a timestamp that grows by a fixed step derived
        /// from the sampling rate.
        /// </summary>
        public static SignalRecord[] ParseSignals(NXPDataloggerTriggInfoStruct info, byte[] data, DataloggerType dataloggerType)
        {
            var recordSizeWithOverflow = info.recordSize;
            var start = 0;
            var dataTotalLength = info.end - info.start;
            // The non-long buffer is read from the info's current position relative to start, and
            // wraps below; NXLong reads from offset 0.
            var pos = dataloggerType == DataloggerType.NXLong ? start : (info.current - info.start);
            // Eight base type slots followed by the extra ones, so 2 extra signals give 10 types.
            var types = new byte[8 + info.nrExtraSignals];

            int i;
            for (i = 0; i < types.Length; i++)
            {
                if (i < 8)
                    types[i] = info.type[i];
                else
                    types[i] = info.extraType[i - 8];
            }

            var records = new SignalRecord[info.sampleCount];

            // Step in microseconds per sample. samplingRate 4 gives (4+1)*1000 = 5000, which is
            // halved to 2500 for NXLong.
            long timestampSec = (info.samplingRate + 1) * 1000;

            if (dataloggerType == DataloggerType.NXLong)
            {
                timestampSec = (long) (timestampSec * 0.5);
            }

            // For the non-long type the first timestamp is (postSamples - sampleCount) steps. With
            // postSamples 100, sampleCount 300 and step 5000 it starts at -1,000,000, and record
            // 201 lands at 0. NXLong starts at one step.
            var nowUs = dataloggerType == DataloggerType.NXLong ? timestampSec : (info.postSamples - info.sampleCount) * timestampSec;
            for (var m = 1; m <= info.sampleCount; m++)
            {
                var recordStartIndex = pos;
                var actualTypes = new double[types.Length];
                var j = 0;
                // Zero type slots are skipped and consume no bytes. actualTypes keeps full length,
                // so unused slots become trailing zeros.
                foreach (var t in types)
                    if (t != 0)
                    {
                        var v = IecTypeConverter.GetValue(data, recordStartIndex, t, false, 0);
                        actualTypes[j] = Convert.ToDouble(v);

                        recordStartIndex += IecTypeConverter.GetIecSize(t);

                        j++;
                    }

                records[m - 1] = new SignalRecord { timeUs = nowUs, line = m, data = actualTypes };
                nowUs += timestampSec;

                // Records advance by the fixed recordSize, whatever the decoded types consumed. On
                // reaching the end-minus-start length, the position wraps back to offset 0.
                pos += recordSizeWithOverflow;
                if (pos >= dataTotalLength) // Wrap?
                    pos = start;
            }

            return records;
        }

        /// <summary>
        /// No device connection is opened and handle echoes number. Success needs debug object
        /// version 3 or more, and handle 4 also needs long support, which may trigger the one-time
        /// probe.
        /// </summary>
        public bool OpenConnection(byte number, out byte status, out byte handle)
        {
            status = CallOk;
            handle = number;

            if (handle == 0x04 && !IsLongDataloggerSupported)
            {
                return false;
            }

            var debugObjectVersion = getObjectVersion(TransportObject.NX_DEBUG_OBJECT);
            return debugObjectVersion >= 3;
        }

        /// <summary>
        /// Nothing is held open, so there is nothing to release and it reports success.
        /// </summary>
        public bool CloseConnection(out byte status, byte handle)
        {
            status = CallOk;
            return true;
        }

        public bool GetVersion(out byte version, out byte revision)
        {
            throw new NotSupportedException();
        }

        public bool GetStatusInfo(byte handle, byte command, byte additionalParameters, out byte status, out byte[] answer)
        {
            throw new NotSupportedException();
        }

        public bool SendControlCommand(byte handle, byte command, byte additionalParameters, out byte status)
        {
            // Command 6 maps to ForceTrig, and it succeeds only if the trigger was sent with an OK
            // status. Any other command throws.
            switch (command)
            {
                case 0x06:
                    return ForceTrig(out status, handle) && status == CallOk;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Handle 4 uses the same 0xCA prefix as the NXLong writes below, and handle 3 uses 0xC8.
        /// Other handles fail without sending anything. The last byte is written as 0, 1, then 0,
        /// with a Delay(25) after each write. No reply is read, so status is CallOk once all three
        /// are sent.
        /// </summary>
        private bool ForceTrig(out byte status, byte handle)
        {
            if (handle != 0x03 && handle != 0x04)
            {
                status = CallFailed;
                return false;
            }
            var dataByte = handle == 0x04 ? (byte) 0xCA : (byte) 0xC8;
            var dataBytes = new [] { dataByte, (byte)0x09, (byte)0x00};
            Protocol.SendWrite(new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes));
            _currentTask.Delay(25);

            dataBytes[2] = 0x01;
            Protocol.SendWrite(new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes));
            _currentTask.Delay(25);

            dataBytes[2] = 0x00;
            Protocol.SendWrite(new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes));
            _currentTask.Delay(25);
            status = CallOk;
            return true;
        }

        public bool GetPath(byte handle, byte command, out byte status, out string path)
        {
            throw new NotSupportedException();
        }

        public bool GetDataloggerSettings(out IDataloggerSettings settings, DataloggerType type)
        {
            // Reads use prefix 0x10 for NXLong and 0x0D otherwise, while writes elsewhere use 0xCA
            // and 0xC8.
            var dataByte = type == DataloggerType.NXLong ? (byte) 0x10 : (byte) 0x0D;
            var dataBytes = new[] {dataByte, (byte) 0x05};
            IDeviceProtocolMessage response;

            Protocol.SendRead(new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes), out response);

            if (response.Data[0] != CallOk)
            {
                if (type == DataloggerType.NXLong)
                    LogLongDataloggerError(response.Data[0]);
                else
                    Logger.ErrorWithFormat("Unspeciefied error while reading datalogger settings");

                settings = null;
                return false;
            }

            // Settings are parsed from offset 1, past the status byte, using this object's byte
            // order.
            settings = new NXPDataloggerSettings(_referenceFactory, type, response.Data, 1, IsLittleEndian);
            return true;
        }

        public bool SetDataloggerSettings(IDataloggerSettings settings, DataloggerType type)
        {
            var dataByte = type == DataloggerType.NXLong ? (byte)0xCA : (byte)0xC8;
            // The settings' native bytes follow a two-byte header of prefix and 0x07.
            var dataBytes = CustomBitConverter.Combine(new[] { new[] { dataByte, (byte)0x07 }, settings.InNativeFormat });
            IDeviceProtocolMessage response;

            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes), out response);

            if (response.Data[0] != CallOk)
            {
                if (type == DataloggerType.NXLong)
                    LogLongDataloggerError(response.Data[0]);
                else
                    Logger.ErrorWithFormat("Unspeciefied error while writing datalogger settings");

                return false;
            }

            return true;
        }

        public bool SetFirmwareVariable(IReference reference, Core.Common.Variable.IVariableValue value)
        {
            // Byte 0 of the payload stays zero. The converted reference is written from index 1 in
            // the configured byte order, and the raw value is copied from index 3 on. No reply is
            // read, so the method reports true once the write is sent.
            var convertedReference = NXReferenceConverter.ConvertReference(reference.Index);

            var dataBytes = new byte[3 + value.ValueAsBinary.Length];
            CustomBitConverter.SetBytes(dataBytes, 1, convertedReference, IsLittleEndian);

            for (var i = 0; i < value.ValueAsBinary.Length; i++)
            {
                dataBytes[i + 3] = value.ValueAsBinary[i];
            }

            Protocol.SendWrite(new DeviceProtocolMessage(ProtocolCommands.InitVariable, dataBytes));

            return true;
        }

        public bool SetDownloadStatusComplete(DataloggerType type)
        {
            var dataByte = type == DataloggerType.NXLong ? (byte)0xCA : (byte)0xC8;
            var dataBytes = new[] {dataByte, (byte)0x08, (byte)0x01};
            IDeviceProtocolMessage response;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes), out response);
            // An empty reply counts as failure instead of throwing on index 0.
            return response.Data.Length > 0 && response.Data[0] == CallOk;
        }

        public bool ReloadDatalogger(DataloggerType type)
        {
            var dataByte = type == DataloggerType.NXLong ? (byte)0xCA : (byte)0xC8;
            var dataBytes = new[] {dataByte, (byte)0x02};
            IDeviceProtocolMessage response;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes), out response);
            return response.Data.Length > 0 && response.Data[0] == CallOk;
        }

        /// <summary>
        /// Returns 0 both for a failed or empty reply and for a device reporting version 0;
        /// otherwise the version is the second response byte.
        /// </summary>
        private byte GetDataloggerVersion(DataloggerType dataloggerType)
        {
            var dataByte = dataloggerType == DataloggerType.NXLong ? (byte)0x10 : (byte)0x0D;
            var dataBytes = new[] {dataByte, (byte)0x0C};
            IDeviceProtocolMessage response;
            Protocol.SendRead(new DeviceProtocolMessage(ProtocolCommands.DLog, dataBytes), out response);
            if (response.Data.Length == 0 || response.Data[0] != CallOk)
                return 0x00;

            return response.Data[1];
        }
    }
}
