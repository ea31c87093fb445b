/*
 * Maps a 24-byte block: InputSelect, Type and Monitoring bytes at 0–2, unmapped byte 3, a 32-bit
 * T1 at 4, 16-bit Td1 and Td2 at 8 and 10, and unsigned 32-bit RampSpeed, RampDecTimeMin and
 * RampDecTimeMax at 12, 16 and 20. Each property reads or writes the buffer directly through
 * CustomBitConverter.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Sqs : DataPointerBase, ISQS {
        internal const int Size = 24;
        public Sqs(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            // Defaults are T1 300, Td1 20, RampSpeed 1500, RampDecTimeMin 0 and RampDecTimeMax
            // 100. The three bytes and Td2 are zeroed.
            if (initDefaults) {
                InputSelect = 0;
                Type = 0;
                Monitoring = 0;
                T1 = 300;
                Td1 = 20;
                Td2 = 0;
                RampSpeed = 1500;
                RampDecTimeMin = 0;
                RampDecTimeMax = 100;
            }
        }

        internal int OffsetForTest => Offset;
        public byte InputSelect {
            get => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }
        public byte Type {
            get => CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian);
        }
        public byte Monitoring {
            get => CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian);
        }
        public uint T1 {
            get => CustomBitConverter.ToUInt32(ar, Offset + 4, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian);
        }
        public ushort Td1 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 8, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian);
        }
        public ushort Td2 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 10, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 10, value, IsLittleEndian);
        }
        /// <summary>
        /// Unsigned 32-bit, so the default 1500 and values up to 4294967295 fit.
        /// </summary>
        public uint RampSpeed {
            get => CustomBitConverter.ToUInt32(ar, Offset + 12, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 12, value, IsLittleEndian);
        }
        /// <summary>
        /// Stored separately from RampDecTimeMax, and the setters accept any pair of values.
        /// </summary>
        public uint RampDecTimeMin {
            get => CustomBitConverter.ToUInt32(ar, Offset + 16, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 16, value, IsLittleEndian);
        }
        public uint RampDecTimeMax {
            get => CustomBitConverter.ToUInt32(ar, Offset + 20, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 20, value, IsLittleEndian);
        }
    }
}
