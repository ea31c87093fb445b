/*
 * Decodes one output configuration byte: bit 0 is Enabled, bits 1–2 are Mode, bit 3 is an inverted
 * test-pulse flag, and bits 4–5 are the stuck-at-high detection time. Each setter clears its own
 * bits and adds the shifted new value, leaving the rest of the byte intact.
 */
using System;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Safety.Container
{
    public class OutputChannel : DataPointerBase, IOutputChannel
    {
        internal const int Size = 1;

        public OutputChannel(byte[] data = null, bool initDefaults = false,int offset = 0, bool isLittleEndian = false) :
            base(data??new byte[Size], data==null?0:offset, isLittleEndian)
        {
            if (initDefaults)
            {
                Value = 0;
            }
        }
        
        internal byte Value
        {
            get { return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        


        public bool Enabled
        {
            get { return Convert.ToBoolean(Value & 0x01); }
            set { Value = (byte)((Value & 0xFE) + Convert.ToInt32(value)); }
        }

        public OutputModeEnum Mode
        {
            get { return (OutputModeEnum)((Value & 0x06)>>1); }
            set { Value = (byte)((Value & ~0x06) + (Convert.ToInt32(value) << 1)); }
        }

        /// <summary>
        /// The bit is stored inverted: 0 reads as true, so a zeroed byte means test pulses are
        /// used, and setting true clears bit 3.
        /// </summary>
        public bool UseOutputWithTestPulses
        {
            get { return !Convert.ToBoolean((Value & 0x08) >> 3); }
            set { Value = (byte)((Value & ~0x08) + (Convert.ToInt32(!value) << 3)); }
        }

        /// <summary>
        /// Two bits give enum values 0 to 3; for example, Value 0x21 reads as (0x20 &gt;&gt; 4) =
        /// 2.
        /// </summary>
        public StuckAtHighDetectionTimeEnum StuckAtHighDetectionTime
        {
            get { return (StuckAtHighDetectionTimeEnum)((Value & 0x30) >> 4 ); }
            set { Value = (byte)((Value & ~0x30) + (Convert.ToInt32(value) << 4));
                        }
        }
        
    }
}
