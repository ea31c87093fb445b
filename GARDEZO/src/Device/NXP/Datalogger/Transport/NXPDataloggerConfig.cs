/*
 * Reads and writes a datalogger configuration as fields at fixed offsets in the byte array held by
 * DataPointerBase. Setters write straight into that array at Offset, so changes go to the shared
 * buffer. The type decides which fields apply: Long has a log length but no trigger position, and
 * the default type has the reverse. OperatorType and OverWrite are fixed, Disk follows the type,
 * and setting any of these three throws.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Datalogger;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Device.NXP.Datalogger.Transport
{
    public class NXPDataloggerConfig : DataPointerBase, IDataloggerConfig
    {
        readonly DataloggerType _type;
        public NXPDataloggerConfig(DataloggerType type, byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
            _type = type;
        }

        public ushort SampleRate
        {
            // A 16-bit word at offset 54, in the byte order given by IsLittleEndian.
            get { return CustomBitConverter.ToUInt16(ar, Offset + 54, IsLittleEndian); }
            set { System.Buffer.BlockCopy(CustomBitConverter.GetBytes(value, IsLittleEndian), 0, ar, Offset + 54, 2); }
        }

        public OperatorType? OperatorType { get { return null; } set { throw new System.NotSupportedException("Not supported on NXP"); }
        }

        public byte TriggerPosition
        {
            // Reads the signed word at offset 58 and keeps its low 8 bits. On Long the getter
            // returns 0 and the setter does nothing.
            get { return (byte)((_type != DataloggerType.NXLong) ? CustomBitConverter.ToInt16(ar, Offset + 58, IsLittleEndian) : 0); }
            set { if (_type != DataloggerType.NXLong) System.Buffer.BlockCopy(CustomBitConverter.GetBytes((short)value, IsLittleEndian), 0, ar, Offset + 58, 2); }
        }

        public byte LogLength
        {
            // LogLength is at offset 59, inside the TriggerPosition field, so it is used only on
            // the Long type. The setter writes only the single byte at offset 59.
            get { return (byte)((_type != DataloggerType.NXLong) ? 0 : CustomBitConverter.ToByte(ar, Offset + 59, IsLittleEndian)); }
            set { if (_type == DataloggerType.NXLong) ar[Offset + 59] = value; }
        }

        public TriggerMode Mode
        {
            get
            {
                // Bit 1 (value 2) of the word at offset 62 means Auto. The setter reads, changes
                // and writes that word back, keeping its other bits: 0x0001 set to Auto becomes
                // 0x0003, and back to Single becomes 0x0001.
                return (CustomBitConverter.ToUInt16(ar, Offset + 62, IsLittleEndian) & 2) == 2 ? TriggerMode.Auto : TriggerMode.Single;
            }
            set
            {
                var tmp = (CustomBitConverter.ToUInt16(ar, Offset + 62, IsLittleEndian));
                if (value == TriggerMode.Auto)
                {
                    tmp |= 2;
                }
                else
                {
                    tmp &= 0xFFFD;
                }
                System.Buffer.BlockCopy(CustomBitConverter.GetBytes(tmp, IsLittleEndian), 0, ar, Offset + 62, 2);
            }
        }

        public SettingsStored SettingsStored
        {
            get
            {
                // Bit 0 of the same word that Mode uses. Both setters change only their own bit,
                // so for example 0x0003 set to NotStored becomes 0x0002.
                return (CustomBitConverter.ToInt16(ar, Offset + 62, IsLittleEndian) & 1) == 1 ? SettingsStored.Stored : SettingsStored.NotStored;
            }
            set
            {
                var tmp = (CustomBitConverter.ToUInt16(ar, Offset + 62, IsLittleEndian));
                if (value == SettingsStored.Stored)
                {
                    // A set bit means Stored, matching the getter, which
                    // returns Stored only when the bit is set.
                    tmp |= 1;
                }
                else
                {
                    tmp &= 0xFFFE;
                }
                System.Buffer.BlockCopy(CustomBitConverter.GetBytes(tmp, IsLittleEndian), 0, ar, Offset + 62, 2);
            }
        }

        public OverWriteType OverWrite { get { return OverWriteType.Yes;} set { throw new System.NotSupportedException("Not supported on NXP"); } }
        /// <summary>
        /// Flash for Long and RAM for every other type.
        /// </summary>
        public MemoryType Disk { get { return _type == DataloggerType.NXLong ? MemoryType.Flash : MemoryType.RAM; } set { throw new System.NotSupportedException("Not supported on NXP"); } }
    }

}
