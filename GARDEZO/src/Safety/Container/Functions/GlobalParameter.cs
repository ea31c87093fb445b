/*
 * Maps a 50-byte global parameter block onto typed properties and two nested record objects. The
 * constructor first creates an InUse flag word over bytes 0–1 and an AcknowledgeMode starting at
 * byte 4, handing both this instance's ar and an absolute position. The scalar properties then
 * cover byte 2, byte 3, bytes 6 and 7, a ushort at 8 and ten uints from 10 to 49. Offsets are
 * written as 2+2+n, where the leading 4 bytes hold the flag word and the two acknowledge bytes,
 * and n counts from the start of AcknowledgeMode. With initDefaults, AcknowledgeMode applies its
 * own defaults before the scalar defaults below are written.
 */
using System;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions
{
    public class GlobalParameter : DataPointerBase, IGlobalParameter
    {
        internal const int Size = 50;

        internal int OffsetForTest
        {
            get { return Offset; }
        }


        public GlobalParameter(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) :
            base(data??new byte[Size], data==null?0:offset, isLittleEndian)
        {
            
            // Positions passed to the nested objects include Offset, so a block placed at offset
            // 100 puts the flag word at 100–101 and AcknowledgeMode at 104.
            SfInUse = new InUse(ar,Offset,isLittleEndian);
            // The scalar layout leaves bytes 4 and 5 between AcknowledgeDrive (byte 3) and
            // ResetInputSelect (byte 6) for this object.
            AcknowledgeMode = new AcknowledgeMode(ar,initDefaults,Offset+2+2, IsLittleEndian);

            // AcknowledgeInputSelect and the InUse flags are not assigned here, so they keep the
            // buffer's existing bytes, which are zero for a freshly allocated buffer.
            if (initDefaults)
            {
                AcknowledgeDrive = 1;
                ResetInputSelect = 0;
                ResetDrive = 1;
                ZeroSpeed = 15;
                Ramp1Speed = 1500;
                Ramp1AccTimeMin = 0;
                Ramp1AccTimeMax = 0;
                Ramp1DecTimeMin = 0;
                Ramp1DecTimeMax = 100;
                Ramp2Speed = 1500;
                Ramp2AccTimeMin = 0;
                Ramp2AccTimeMax = 0;
                Ramp2DecTimeMin = 0;
                Ramp2DecTimeMax = 100;

            }

        }

        public IInUse SfInUse { get; private set; }
        public byte AcknowledgeInputSelect
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
        }

        public byte AcknowledgeDrive
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 2+1, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 1, value, IsLittleEndian); }
        }

        public IAcknowledgeMode AcknowledgeMode { get; private set; }

        public byte ResetInputSelect
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 2+2+2, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset +2+2+2, value, IsLittleEndian); }
        }

        public byte ResetDrive
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 2 + 2 + 3, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 3, value, IsLittleEndian); }
        }

        /// <summary>
        /// ZeroSpeed is the only two-byte numeric field in the block, which is why Ramp1Speed
        /// starts at 2+2+6 = 10.
        /// </summary>
        public UInt16 ZeroSpeed
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 2 + 2 + 4, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 4, value, IsLittleEndian); }
        }

        /// <summary>
        /// Each ramp value takes four bytes; the last one, Ramp2DecTimeMax at 2+2+42 = 46, ends at
        /// byte 50, exactly Size.
        /// </summary>
        public UInt32 Ramp1Speed
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 6, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 6, value, IsLittleEndian); }
        }

        public UInt32 Ramp1AccTimeMin
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 10, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 10, value, IsLittleEndian); }
        }

        public UInt32 Ramp1AccTimeMax
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 14, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 14, value, IsLittleEndian); }
        }

        public UInt32 Ramp1DecTimeMin
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 18, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 18, value, IsLittleEndian); }
        }

        public UInt32 Ramp1DecTimeMax
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 22, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 22, value, IsLittleEndian); }
        }

        public UInt32 Ramp2Speed
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 26, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 26, value, IsLittleEndian); }
        }

        public UInt32 Ramp2AccTimeMin
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 30, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 30, value, IsLittleEndian); }
        }

        public UInt32 Ramp2AccTimeMax
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 34, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 34, value, IsLittleEndian); }
        }

        public UInt32 Ramp2DecTimeMin
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 38, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 38, value, IsLittleEndian); }
        }

        public UInt32 Ramp2DecTimeMax
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset + 2 + 2 + 42, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2 + 2 + 42, value, IsLittleEndian); }
        }
    }
}
