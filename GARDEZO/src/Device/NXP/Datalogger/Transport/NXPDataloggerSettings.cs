/*
 * Reads and writes an NX datalogger settings block. The first constructor parses a byte buffer,
 * starting at an offset, into signals, a trigger and a config. The second constructor wraps
 * objects that are already built. ParseSignals reads a fixed group of eight signal slots, plus
 * further blocks of eight for NXDefault data whose Version exceeds 0x40. InNativeFormat runs the
 * other way: it builds a Version-sized array with the signals, trigger, trigger operation, config
 * and status at fixed offsets.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Device.NXBase.Transport;

namespace GARDEZO.Device.NXP.Datalogger.Transport
{
    public class NXPDataloggerSettings : DataPointerBase, IDataloggerSettings
    {
        private readonly IReferenceFactory _referenceFactory;

        /// <summary>
        /// Bytes per further group of eight signals. Block i's reference slots start at 0x42 + i *
        /// 0x2C, and its type bytes and attributes sit at 0x62 + i * 0x2C, so the block ends at
        /// 0x6C + i * 0x2C.
        /// </summary>
        private const byte ExtraBlockSize = 0x2C;

        public NXPDataloggerSettings(IReferenceFactory referenceFactory, DataloggerType type, byte[] data, int offset = 0, bool isLittleEndian = false)
            : base(data, offset, isLittleEndian)
        {
            _referenceFactory = referenceFactory;
            // The further-signal count is the 16-bit value at 0x40. It is read only for NXDefault
            // and only when the buffer reaches past offset + 0x40; otherwise it is 0 and no
            // further blocks are parsed.
            var extraSignals = type == DataloggerType.NXDefault && data.Length > offset + 0x40 ? CustomBitConverter.ToUInt16(data, offset + 0x40, IsLittleEndian) : 0; // extraSignals is only relevant on NX
            // Type must be set before ParseSignals, which checks it, and before Version is read on
            // an empty buffer.
            Type = type;
            Signals = ParseSignals((uint)extraSignals);
            Trigger = new NXPDataLoggerTrigger(_referenceFactory, ar, Offset, IsLittleEndian);
            Config = new NXPDataloggerConfig(type, ar, Offset, IsLittleEndian);
        }

        public NXPDataloggerSettings(DataloggerType type, IList<IDataloggerSignal> signals, IDataloggerTrigger trigger, IDataloggerConfig config)
            : base(null)
        {
            Type = type;
            Signals = signals;
            Trigger = trigger;
            Config = config;
        }

        /// <summary>
        /// Each non-zero 32-bit reference slot becomes one signal; a slot holding 0 is skipped, so
        /// the list can be shorter than the slot count. The type byte gives the data type, and the
        /// shared attributes word gives two flags per slot.
        /// </summary>
        private IList<IDataloggerSignal> ParseSignals(uint extraSignals)
        {
            var result = new List<IDataloggerSignal>();
            var attributes = CustomBitConverter.ToUInt16(ar, Offset + 0x34, IsLittleEndian);

            for (var i = 0; i < 8; i++)
            {
                var refIndex = CustomBitConverter.ToUInt32(ar, Offset + 0x04 + i * 0x04, IsLittleEndian);
                if(refIndex == 0)
                    continue;

                var reference = _referenceFactory.CreateHmiIndexReference(NXReferenceConverter.ConvertReference(refIndex));
                var type = CustomBitConverter.ToByte(ar, Offset + 0x24 + i, IsLittleEndian);
                // Attributes bit i set means the Index category (clear means ID), and bit i + 8
                // marks a read-only parameter. For example, attributes 0x0101 makes slot 0 an
                // Index and read-only.
                result.Add(new NXPDataLoggerSignal(type, reference, (attributes >> (i + 0x08) & 0x01) == 1, (attributes >> i & 0x01) == 0x01 ? SignalCategoryType.Index : SignalCategoryType.ID));
            }

            // Version 0x40 or lower, or the NXLong type, limits parsing to the first eight slots.
            if (Version <= 0x40 || Type == DataloggerType.NXLong)
                return result;

            // extraSignals counts signals, so dividing by 8 gives the blocks. A value of 16 reads
            // two blocks; 12 reads only one.
            for (var i = 0; i < extraSignals / 8; i++)
            {
                var offset = 0x62 + i * ExtraBlockSize;
                attributes = CustomBitConverter.ToUInt16(ar, Offset + offset + 0x08, IsLittleEndian);

                for (var j = 0; j < 8; j++)
                {
                    var refIndex = CustomBitConverter.ToUInt32(ar, Offset + 0x42 + j * 0x04 + i * ExtraBlockSize, IsLittleEndian);
                    if(refIndex == 0)
                        continue;
                    
                    var reference = _referenceFactory.CreateHmiIndexReference(NXReferenceConverter.ConvertReference(refIndex));
                    var type = CustomBitConverter.ToByte(ar, Offset + offset + j, IsLittleEndian);
                    result.Add(new NXPDataLoggerSignal(type, reference, (attributes >> (j + 0x08) & 0x01) == 1, (attributes >> j & 0x01) == 0x01 ? SignalCategoryType.Index : SignalCategoryType.ID));
                }
            }

            return result;
        }

        /// <summary>
        /// The first four bytes of the buffer. With a null or empty buffer it falls back to 0x40
        /// for NXLong and 0x6C for other types; InNativeFormat uses that as the output length.
        /// </summary>
        public uint Version 
        {
            get
            {
                if(ar == null || ar.Length == 0)
                    return Type == DataloggerType.NXLong ? 0x40u : 0x6Cu;

                return CustomBitConverter.ToUInt32(ar, Offset, IsLittleEndian);
            }
        }

        private DataloggerType Type { get; }

        #region IParsedLoggerSignals implementation

        public IList<IDataloggerSignal> Signals { get; set; }

        #endregion

        #region IParsedLoggerTrigger implementation

        public IDataloggerTrigger Trigger { get; set; }

        #endregion

        #region IParsedLoggerConfig implementation

        public IDataloggerConfig Config { get; }

        #endregion

        #region IForSending implementation

        public byte[] InNativeFormat
        {
            get
            {
                // The output length equals Version, so every fixed offset written below must lie
                // inside it. With the 0x6C default, the last write, the status at 0x3E, fits, and
                // so does one further block ending at 0x6C.
                var bytes = new byte[Version];

                // Multi-byte values in this array are written with the endian flag false,
                // regardless of the IsLittleEndian of any parsed source.
                Buffer.BlockCopy(CustomBitConverter.GetBytes(Version, false), 0, bytes, 0, 0x04);

                ushort attributes = 0;
                // Only the first eight signals go into the base slots; the rest go to the further
                // blocks.
                var count = Signals.Count < 0x08 ? Signals.Count : 0x08; // First group of eight signals

                for (var i = 0; i < count; i++)
                {
                    var signal = Signals[i];
                    var referenceBytes = CustomBitConverter.GetBytes(NXReferenceConverter.ConvertReference(signal.Reference.Index), false);
                    var dataTypeBytes = CustomBitConverter.GetBytes((byte) signal.DataType, false);

                    // Two reference bytes go into the last half of the four-byte slot that parsing
                    // reads from 0x04. The type byte goes to 0x24 + i.
                    Buffer.BlockCopy(referenceBytes, 0, bytes, 0x06 + i * 0x04, 0x02);
                    Buffer.BlockCopy(dataTypeBytes, 0, bytes, 0x24 + i, 0x01);

                    // The flag bits mirror ParseSignals: bit i for the Index category and bit i +
                    // 8 for read-only.
                    if (signal.Reference != null && signal.Category == SignalCategoryType.Index)
                        attributes |= (ushort) (1 << i);

                    if(signal.IsReadOnlyParameter)
                        attributes |= (ushort) (1 << i + 0x08);
                }

                Buffer.BlockCopy(CustomBitConverter.GetBytes(attributes, false), 0, bytes, 0x34, 0x02);
                
                // Second group of signals
                if (Version > 0x40 && Type == DataloggerType.NXDefault)
                {
                    // Each further group of eight takes ExtraBlockSize bytes; only the groups that
                    // fit in the Version-sized settings are written, and extraSignals counts them.
                    var extraBlocks = (int)Math.Min(Math.Ceiling((Signals.Count - 0x08) / (double)0x08), ((int)Version - 0x6C) / ExtraBlockSize + 1);
                    // extraBlocks is the lesser of the blocks the signals need and the blocks that
                    // fit in Version. With 20 signals and Version 0x6C, it is min(ceil(12 / 8), 1)
                    // = 1. The count written at 0x40 is at least 8, even when there are no signals
                    // beyond eight.
                    Buffer.BlockCopy(CustomBitConverter.GetBytes((short)(Math.Max(extraBlocks, 1) * 8), false), 0, bytes, 0x40, 0x02);

                    for (var i = 0; i < extraBlocks; i++)
                    {
                        var offset = 0x62 + i * ExtraBlockSize;
                        attributes = 0;

                        for (var j = 0; j < 8; j++)
                        {
                            // Signal index for slot j of block i. Block 0 holds signals 8 to 15
                            // and block 1 holds signals 16 to 23. Slots past the end of the list,
                            // or holding a null signal, keep zero reference and type bytes.
                            var index = 0x08 + j + 0x08 * i;
                            var referenceBytes = new byte[] { 0x00, 0x00, 0x00, 0x00 };
                            var dataTypeBytes = new byte[] { 0x00 };

                            if (index < Signals.Count)
                            {
                                var signal = Signals[index];
                                if (signal != null)
                                {
                                    referenceBytes = CustomBitConverter.GetBytes(NXReferenceConverter.ConvertReference(signal.Reference.Index), false);
                                    dataTypeBytes = CustomBitConverter.GetBytes((byte) signal.DataType, false);

                                    if (signal.Reference != null && signal.Category == SignalCategoryType.Index)
                                        attributes |= (ushort) (1 << j);

                                    if(signal.IsReadOnlyParameter)
                                        attributes |= (ushort) (1 << j + 0x08);
                                }
                            }

                            // References land at 0x44 + j * 4, the last half of the slot that
                            // parsing reads from 0x42.
                            Buffer.BlockCopy(referenceBytes, 0, bytes, 0x44 + j * 0x04 + i * ExtraBlockSize, 0x02);
                            Buffer.BlockCopy(dataTypeBytes, 0, bytes, offset + j, 0x01);
                        }

                        Buffer.BlockCopy(CustomBitConverter.GetBytes(attributes, false), 0, bytes, offset + 0x08, 0x02);
                    }
                }

                // The trigger reference goes to 0x2E only when one is set; otherwise those bytes
                // stay zero.
                if(Trigger.Reference != null)
                    Buffer.BlockCopy(CustomBitConverter.GetBytes(NXReferenceConverter.ConvertReference(Trigger.Reference.Index), false), 0, bytes, 0x2E, 0x02);

                Buffer.BlockCopy(CustomBitConverter.GetBytes((byte) Trigger.DataType, false), 0, bytes, 0x3C, 0x01);

                // Trigger flags at 0x3D: 0x01 for the Index category, plus 0x80 when it is a
                // read-only parameter.
                var triggerAttributes = (byte) 0x00;
                if (Trigger.Category == SignalCategoryType.Index)
                    triggerAttributes = 0x01;

                if (Trigger.IsReadOnlyParameter)
                    triggerAttributes += 0x80;

                bytes[0x3D] = triggerAttributes;

                // Trigger operation
                short triggerOperation = 0;
                var triggerLevel = 0;
                var hasFaultOperation = false;

                // A FaultID trigger always writes operation 0x07, skips the relational operations,
                // and leaves the level at 0.
                if (Trigger.Category == SignalCategoryType.FaultID)
                {
                    triggerOperation = 0x07; // OnFault
                }
                else
                {
                    // Only the first logical operation is read, and it must exist. Each relational
                    // operation overwrites the code and level, so the last one wins. An OnFault
                    // operation stops the loop, keeping earlier values, and later sets status bit
                    // 0x04.
                    foreach (var op in Trigger.LogicalOperations[0].RelationalOperations)
                    {
                        if (op.OnFaultOperation)
                        {
                            hasFaultOperation = true;
                            break;
                        }

                        // Codes: Rising 0x01 (0x05 with a bitmask), Falling 0x02 (0x06 with a
                        // bitmask), Equal 0x04, anything else 0x00.
                        switch (op.RelationOperation)
                        {
                            case OperatorType.Rising:
                                triggerOperation = (short) (op.BitmaskOperation ? 0x05 : 0x01);
                                break;
                            case OperatorType.Falling:
                                triggerOperation = (short) (op.BitmaskOperation ? 0x06 : 0x02);
                                break;
                            case OperatorType.Equal:
                                triggerOperation = 0x04;
                                break;
                            case OperatorType.Off:
                            default:
                                triggerOperation = 0x00;
                                break;
                        }

                        // An empty or null constant gives level 0. Other text goes through
                        // int.Parse, which throws if it is not an integer.
                        triggerLevel = string.IsNullOrEmpty(op.Constant) ? 0 : int.Parse(op.Constant);
                    }
                }

                Buffer.BlockCopy(CustomBitConverter.GetBytes(triggerOperation, false), 0, bytes, 0x38, 0x02);
                Buffer.BlockCopy(CustomBitConverter.GetBytes(triggerLevel, false), 0, bytes, 0x30, 0x04);

                // Config
                Buffer.BlockCopy(CustomBitConverter.GetBytes(Config.SampleRate, false), 0, bytes, 0x36, 0x02);

                // NXLong stores a one-byte log length at 0x3B. Other types store a 16-bit trigger
                // position at 0x3A.
                if (Type == DataloggerType.NXLong)
                {
                    bytes[0x3B] = Config.LogLength;
                }
                else
                {
                    Buffer.BlockCopy(CustomBitConverter.GetBytes((short)Config.TriggerPosition, false), 0, bytes, 0x3A, 0x02);
                }

                // Status word at 0x3E: 0x01 when SettingsStored is 0, 0x02 for Auto mode on types
                // other than NXLong, and 0x04 when an OnFault operation was found. For example, an
                // Auto NXDefault trigger with stored settings of 0 writes 0x03.
                var status = 0;
                if (Config.SettingsStored == 0)
                    status += 0x01;

                if (Type != DataloggerType.NXLong && Config.Mode == TriggerMode.Auto)
                    status += 0x02;

                if (hasFaultOperation)
                    status += 0x04;

                Buffer.BlockCopy(CustomBitConverter.GetBytes((short)status, false), 0, bytes, 0x3E, 0x02);
                
                return bytes;
            }
        }

        #endregion
    }
}
