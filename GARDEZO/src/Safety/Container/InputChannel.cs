/*
 * Decodes one configuration byte into flags and a mode: bit 0 is Enabled, bits 1–2 are Mode, bit 5
 * is TestPulseUsed, bit 6 is OffOnFilter and bit 7 is OnOffFilter. Each setter masks out its own
 * bits in Value and adds the new value shifted into place. This leaves the rest of the byte
 * unchanged, including bits 3 and 4, which no property here maps.
 */
using System;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Safety.Container
{
    public class InputChannel : DataPointerBase, IInputChannel
    {
        internal const int Size = 1;

        public InputChannel(byte[] data=null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) :
            base(data??new byte[Size], data==null ?0 : offset, isLittleEndian)
        {
            if(initDefaults)
            {
                Value = 0;
            }
        }

        internal byte Value
        {
            get { return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
            set {  CustomBitConverter.SetBytes(ar, Offset, value,IsLittleEndian); }
        }




        public bool Enabled
        {
            get { return Convert.ToBoolean(Value & 0x01); }
            // Adding after masking acts as a bitwise OR because the target bit has already been
            // cleared; for example, Value 0x40 with Enabled set to true becomes 0x41.
            set { Value = (byte)((Value & 0xFE) + Convert.ToInt32(value) );}
        }


        public InputModeEnum Mode
        {
            get { return (InputModeEnum)((Value & 0x06)>>1); }
            // Mode spans two bits and so holds enum values 0 to 3; setting Mode 2 over Value 0x01
            // gives 0x01 + (2 << 1) = 0x05.
            set { Value = (byte)((Value & 0xF9) + (Convert.ToInt32(value) << 1)); }
        }

        public bool TestPulseUsed
        {
            get { return Convert.ToBoolean(((Value & 0x20) >> 5) & 0x01); }
            set { Value = (byte)((Value & 0xDF) + (Convert.ToInt32(value) << 5)); }
        }

        public bool OffOnFilter
        {
            get { return Convert.ToBoolean(((Value & 0x40) >> 6) & 0x01); }
            set { Value = (byte)((Value & 0xBF) + (Convert.ToInt32(value) << 6)); }
        }

        public bool OnOffFilter
        {
            get { return Convert.ToBoolean(((Value & 0x80) >> 7) & 0x01); }
            set { Value = (byte)((Value & 0x7F) + (Convert.ToInt32(value) << 7)); }
        }

    }

}
