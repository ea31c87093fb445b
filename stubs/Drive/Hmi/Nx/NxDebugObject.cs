// Stand-in for the debug object of an NXP drive (a device we lack): the datalogger and its memory.
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.NXP.Datalogger.Transport;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Debug object (ProtocolCommands.DLog) with the NXP datalogger: READ 0D 0A history → [0, 0,
    /// trigger info], 0D 04 → trigger info, 0D 05 → [0, settings], 0D 0C → [0, version], 08 addr(4)
    /// size(2) 01 → [addr(4), memory]; WRITE_WITH_RESPONSE C8 07 settings → [0] keeps the settings and
    /// records a new log of the same number of records from the signals they name ([1] for a signal
    /// the drive lacks), C8 08/02 → [0]. The long datalogger (10 ..) answers 0xFA, no licence. At
    /// first one log of Int16 samples of one signal sits in memory.
    /// </summary>
    public class NxDebugObject : IHmiObject
    {
        private const int LogAddress = 0x1000;
        private const int InfoSize = 164;
        private const int SettingsSize = 0x80;
        private const byte NoLicence = 0xFA;
        private const int SignalCount = 16;

        private readonly NxVariables _variables;
        private readonly int _records;
        private byte[] _settings;
        private byte[] _memory;
        private int _recordSize;

        /// <param name="variables">The drive's variables, which new settings log.</param>
        /// <param name="signalReference">Wire reference of the logged signal.</param>
        /// <param name="samples">The logged Int16 samples, oldest first.</param>
        public NxDebugObject(NxVariables variables, ushort signalReference, params short[] samples)
        {
            _variables = variables;
            _records = samples.Length;
            _recordSize = 2;
            _settings = Settings(signalReference);
            var memory = new List<byte>();
            foreach (var sample in samples)
            {
                memory.AddRange(CustomBitConverter.GetBytes(sample, false));
            }
            _memory = memory.ToArray();
        }

        public byte Number => ProtocolCommands.DLog;

        public bool DownloadComplete { get; private set; }

        public byte[] Handle(MessageType type, byte[] data)
        {
            if (data[0] == 0x10)
            {
                return new[] { NoLicence };
            }
            if (data[0] == 0x08)
            {
                var address = CustomBitConverter.ToInt32(data, 1, false);
                var size = CustomBitConverter.ToUInt16(data, 5, false);
                var reply = new byte[4 + size];
                CustomBitConverter.SetBytes(reply, 0, address, false);
                for (var i = 0; i < size && address - LogAddress + i < _memory.Length; i++)
                {
                    reply[4 + i] = _memory[address - LogAddress + i];
                }
                return reply;
            }
            if (data[0] == 0xC8)
            {
                if (data[1] == 0x08)
                {
                    DownloadComplete = true;
                }
                if (data[1] == 0x07)
                {
                    return new[] { Record(CustomBitConverter.ToByteArray(data, 2, data.Length - 2)) };
                }
                return new byte[] { 0 };
            }
            switch (data[1])
            {
                case 0x0A:
                    return data[2] == 0 ? CustomBitConverter.Combine(new byte[] { 0, 0 }, TriggerInfo()) : new byte[] { 1, 0, 0xFD };
                case 0x04:
                    return TriggerInfo();
                case 0x05:
                    return CustomBitConverter.Combine(new byte[] { 0 }, _settings);
                case 0x0C:
                    return new byte[] { 0, 1 };
                default:
                    return new byte[] { 1 };
            }
        }

        /// <summary>
        /// Keeps the settings and logs the signals they name, in signal order, into every record: the
        /// first eight signals (references from 0x04, types from 0x24, index bits at 0x34) and the
        /// eight more of a 0x6C-byte header (references from 0x42, types from 0x62, index bits at
        /// 0x6A). Returns the call's status.
        /// </summary>
        private byte Record(byte[] settings)
        {
            var record = new List<byte>();
            for (var i = 0; i < SignalCount && (i < 8 || settings.Length >= 0x6C); i++)
            {
                var first = i < 8;
                var type = settings[first ? 0x24 + i : 0x62 + i - 8];
                if (type == 0)
                {
                    continue;
                }
                var reference = CustomBitConverter.ToUInt32(settings, first ? 0x04 + 4 * i : 0x42 + 4 * (i - 8), false);
                var byIndex = (CustomBitConverter.ToUInt16(settings, first ? 0x34 : 0x6A, false) >> (i % 8) & 1) == 1;
                var variable = _variables.Find((ushort)reference, !byIndex);
                if (variable == null)
                {
                    return 1;
                }
                var value = new byte[IecTypeConverter.GetIecSize(type)];
                IecTypeConverter.SetValue(value, 0, type, false, variable.Value);
                record.AddRange(value);
            }
            _settings = settings;
            _recordSize = record.Count;
            _memory = new byte[_recordSize * _records];
            for (var i = 0; i < _records; i++)
            {
                record.CopyTo(_memory, i * _recordSize);
            }
            return 0;
        }

        /// <summary>
        /// NXPDataloggerTriggInfoStruct, big-endian: start, end, current, record size, sample count,
        /// post samples, then at 56 the settings header the log ran with (signal types at 92, the
        /// rate at 110).
        /// </summary>
        private byte[] TriggerInfo()
        {
            var info = new byte[InfoSize];
            CustomBitConverter.SetBytes(info, 0, LogAddress, false);
            CustomBitConverter.SetBytes(info, 4, LogAddress + _memory.Length, false);
            CustomBitConverter.SetBytes(info, 8, LogAddress, false);
            CustomBitConverter.SetBytes(info, 12, _recordSize, false);
            CustomBitConverter.SetBytes(info, 16, _records, false);
            CustomBitConverter.SetBytes(info, 20, _records, false);
            Array.Copy(_settings, 0, info, 56, Math.Min(_settings.Length, InfoSize - 56));
            return info;
        }

        /// <summary>
        /// Settings header: version (4), eight signal references (4 each) at 0x04, their types at
        /// 0x24, attribute bits at 0x34 (bit n: signal n is an index).
        /// </summary>
        private static byte[] Settings(ushort signalReference)
        {
            var settings = new byte[SettingsSize];
            CustomBitConverter.SetBytes(settings, 0, (uint)0x40, false);
            CustomBitConverter.SetBytes(settings, 0x04, (uint)signalReference, false);
            settings[0x24] = (byte)GARDEZO.Core.Variable.IecDataType.Int16;
            CustomBitConverter.SetBytes(settings, 0x34, (ushort)0x0001, false);
            return settings;
        }
    }
}
