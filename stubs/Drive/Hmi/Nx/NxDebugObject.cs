// Stand-in for the debug object of an NXP drive (a device we lack): the datalogger and its memory.
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.NXP.Datalogger.Transport;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Debug object (ProtocolCommands.DLog) with the NXP datalogger: READ 0D 0A history → [0, 0,
    /// trigger info], 0D 04 → trigger info, 0D 05 → [0, settings], 0D 0C → [0, version], 08 addr(4)
    /// size(2) 01 → [addr(4), memory]; WRITE_WITH_RESPONSE C8 07/08/02 → [0]. The long datalogger
    /// (10 ..) answers 0xFA, no licence. One log of Int16 samples of one signal sits in memory.
    /// </summary>
    public class NxDebugObject : IHmiObject
    {
        private const int LogAddress = 0x1000;
        private const int InfoSize = 164;
        private const int SettingsSize = 0x80;
        private const byte NoLicence = 0xFA;

        private readonly ushort _signalReference;
        private readonly short[] _samples;

        /// <param name="signalReference">Wire reference of the logged signal.</param>
        /// <param name="samples">The logged Int16 samples, oldest first.</param>
        public NxDebugObject(ushort signalReference, params short[] samples)
        {
            _signalReference = signalReference;
            _samples = samples;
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
                var memory = Memory();
                for (var i = 0; i < size && address - LogAddress + i < memory.Length; i++)
                {
                    reply[4 + i] = memory[address - LogAddress + i];
                }
                return reply;
            }
            if (data[0] == 0xC8)
            {
                if (data[1] == 0x08)
                {
                    DownloadComplete = true;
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
                    return CustomBitConverter.Combine(new byte[] { 0 }, Settings());
                case 0x0C:
                    return new byte[] { 0, 1 };
                default:
                    return new byte[] { 1 };
            }
        }

        private byte[] Memory()
        {
            var memory = new List<byte>();
            foreach (var sample in _samples)
            {
                memory.AddRange(CustomBitConverter.GetBytes(sample, false));
            }
            return memory.ToArray();
        }

        /// <summary>
        /// NXPDataloggerTriggInfoStruct, big-endian: start, end, current, record size, sample count,
        /// post samples, then the settings header with the signal types at 92 and the rate at 110.
        /// </summary>
        private byte[] TriggerInfo()
        {
            var info = new byte[InfoSize];
            CustomBitConverter.SetBytes(info, 0, LogAddress, false);
            CustomBitConverter.SetBytes(info, 4, LogAddress + 2 * _samples.Length, false);
            CustomBitConverter.SetBytes(info, 8, LogAddress, false);
            CustomBitConverter.SetBytes(info, 12, 2, false);
            CustomBitConverter.SetBytes(info, 16, _samples.Length, false);
            CustomBitConverter.SetBytes(info, 20, _samples.Length, false);
            info[92] = (byte)GARDEZO.Core.Variable.IecDataType.Int16;
            return info;
        }

        /// <summary>
        /// Settings header: version (4), eight signal references (4 each) at 0x04, their types at
        /// 0x24, attribute bits at 0x34 (bit n: signal n is an index).
        /// </summary>
        private byte[] Settings()
        {
            var settings = new byte[SettingsSize];
            CustomBitConverter.SetBytes(settings, 0, (uint)0x40, false);
            CustomBitConverter.SetBytes(settings, 0x04, (uint)_signalReference, false);
            settings[0x24] = (byte)GARDEZO.Core.Variable.IecDataType.Int16;
            CustomBitConverter.SetBytes(settings, 0x34, (ushort)0x0001, false);
            return settings;
        }
    }
}
