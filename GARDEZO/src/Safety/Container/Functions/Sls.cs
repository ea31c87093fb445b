/*
 * Maps a fully used 24-byte block: Input1Select, Input2Select and RampSelect bytes at 0–2, a
 * one-byte Td3 at 3, a 32-bit T1 at 4, 16-bit Td1 and Td2 at 8 and 10, and three unsigned 32-bit
 * limits at 12, 16 and 20. Every access goes through CustomBitConverter using IsLittleEndian.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Sls : DataPointerBase, ISLS {
        internal const int Size = 24;
        public Sls(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            // Defaults are Td3 100, T1 10000, Td1 1000 and Td2 20. The selectors and all three
            // limits are zeroed.
            if (initDefaults) {
                Input1Select = 0;
                Input2Select = 0;
                RampSelect = 0;
                Td3 = 100;
                T1 = 10000;
                Td1 = 1000;
                Td2 = 20;
                Limit1 = 0;
                Limit2 = 0;
                Limit3 = 0;
            }
        }

        internal int OffsetForTest => Offset;
        public byte Input1Select {
            get => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }

        public byte Input2Select {
            get => CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian);
        }
        public byte RampSelect {
            get => CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian);
        }
        /// <summary>
        /// Only one byte wide, unlike Td1 and Td2, so it holds 0–255; the default 100 fits.
        /// </summary>
        public byte Td3 {
            get => CustomBitConverter.ToByte(ar, Offset + 3, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 3, value, IsLittleEndian);
        }
        public uint T1 {
            get => CustomBitConverter.ToUInt32(ar, Offset + 4, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian);
        }
        /// <summary>
        /// Unsigned 16-bit, so 0–65535; the default 1000 fits.
        /// </summary>
        public ushort Td1 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 8, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian);
        }
        public ushort Td2 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 10, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 10, value, IsLittleEndian);
        }
        /// <summary>
        /// The limits are unsigned, so no negative value can be stored, unlike the signed limits in
        /// Sms.
        /// </summary>
        public uint Limit1 {
            get => CustomBitConverter.ToUInt32(ar, Offset + 12, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 12, value, IsLittleEndian);
        }
        public uint Limit2 {
            get => CustomBitConverter.ToUInt32(ar, Offset + 16, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 16, value, IsLittleEndian);
        }
        public uint Limit3 {
            get => CustomBitConverter.ToUInt32(ar, Offset + 20, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 20, value, IsLittleEndian);
        }
    }
}
