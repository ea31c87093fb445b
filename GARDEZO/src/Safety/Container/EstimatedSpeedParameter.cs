/*
 * Exposes a fixed-layout binary record as typed properties, each getter decoding and each setter
 * encoding its value in place in ar at a fixed byte position from Offset, using the instance's
 * endianness flag. The positions are 0 and 4 (uint), 8 and 10 (ushort), 12 (uint), 16 and 18
 * (ushort), and 20 and 21 (sbyte). The constructor either wraps a caller's buffer at the given
 * offset or allocates a zeroed Size-byte buffer at offset 0. With initDefaults it then overwrites
 * every field with a fixed starting value through the property setters.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;


namespace GARDEZO.Safety.Container
{
    public class EstimatedSpeedParameter : DataPointerBase, IEstimatedSpeedParameter
    {
        internal const int Size = 24;

        /// <summary>
        /// Exposes the base Offset to internal callers so the start position chosen by the
        /// constructor can be checked.
        /// </summary>
        internal int OffsetForTest
        {
            get { return Offset; }
        }

        /// <summary>
        /// When data is null the offset argument is ignored and the new zero-filled buffer is used
        /// from position 0; when a buffer is supplied, its existing bytes are kept unless
        /// initDefaults is set.
        /// </summary>
        public EstimatedSpeedParameter(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) :
            base(data??new byte[Size], data==null?0:offset, isLittleEndian)
        {
            if(initDefaults)
            {
                CoastStopTime = 600000;
                AllowedError = 50;
                DiscrepancyTimeValid = 2500;
                // This default is larger than int.MaxValue (2147483647) but fits the uint field,
                // whose maximum is 4294967295.
                EncProoftestInterval = 2592000000;
                GearRatioDivider = 1;
                GearRatioMultiplier = 1;
                Reserved = 1;
                MaxConsErrCount = 5;
                ProxiDutyCycle = 50;
            }
        }


        public uint CoastStopTime
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        public uint Reserved
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset+4, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset+ 4, value, IsLittleEndian); }
        
        }

        public ushort AllowedError
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 8, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian); }
        }

        public ushort DiscrepancyTimeValid
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 10, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 10, value, IsLittleEndian); }
        }

        public uint EncProoftestInterval
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 12, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 12, value, IsLittleEndian); }
        }

        public ushort GearRatioDivider
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 16, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 16, value, IsLittleEndian); }
        }

        public ushort GearRatioMultiplier
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 18, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 18, value, IsLittleEndian); }
        }

        /// <summary>
        /// A signed single byte holds only -128 to 127; the defaults 5 and 50 both fit.
        /// </summary>
        public sbyte MaxConsErrCount
        {
            get { return CustomBitConverter.ToSByte(ar, Offset + 20, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 20, value, IsLittleEndian); }
        }

        public sbyte ProxiDutyCycle
        {
            get { return CustomBitConverter.ToSByte(ar, Offset + 21, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 21, value, IsLittleEndian); }
        }

    }
}
