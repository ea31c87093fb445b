/*
 * Decodes single status bytes into named read-only flags. StatusBase holds the byte at Offset,
 * allocating a one-byte zero array when no data is given, and provides GetBool. Each SfStatus
 * class maps its properties to bit numbers of that byte. No member here writes, so flag values
 * change only when the underlying array does, and the internal constructors limit creation to this
 * assembly.
 */
namespace GARDEZO.Safety.Monitoring
{
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Activity flags run from Sto at bit 0 to Sls3 at bit 7. With byte 0x05, StoActivity and
    /// Ss2Activity read true and the rest read false.
    /// </summary>
    public class SfStatus5 : StatusBase, GARDEZO.Core.Safety.Monitoring.ISfStatus5
    {
        /// <summary>
        /// Passes data through untouched; StatusBase handles the null case.
        /// </summary>
        internal SfStatus5(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        public bool StoActivity
        {
            get
            {
                return GetBool(0);
            }
        }

        public bool Ss1Activity
        {
            get
            {
                return GetBool(1);
            }
        }

        public bool Ss2Activity
        {
            get
            {
                return GetBool(2);
            }
        }

        public bool SqsActivity
        {
            get
            {
                return GetBool(3);
            }
        }

        public bool SsrActivity
        {
            get
            {
                return GetBool(4);
            }
        }

        public bool Sls1Activity
        {
            get
            {
                return GetBool(5);
            }
        }

        public bool Sls2Activity
        {
            get
            {
                return GetBool(6);
            }
        }

        public bool Sls3Activity
        {
            get
            {
                return GetBool(7);
            }
        }
    }
}
namespace GARDEZO.Safety.Monitoring
{
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Maps bits 0 to 4 only; bits 5 to 7 have no property here.
    /// </summary>
    public class SfStatus6 : StatusBase, GARDEZO.Core.Safety.Monitoring.ISfStatus6
    {
        internal SfStatus6(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        public bool SdiPlusActivity
        {
            get
            {
                return GetBool(0);
            }
        }

        public bool SdiMinusActivity
        {
            get
            {
                return GetBool(1);
            }
        }

        public bool SsmActivity
        {
            get
            {
                return GetBool(2);
            }
        }

        public bool SmsActivity
        {
            get
            {
                return GetBool(3);
            }
        }

        public bool SarActivity
        {
            get
            {
                return GetBool(4);
            }
        }
    }
}
namespace GARDEZO.Safety.Monitoring
{
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Uses the same bit order as SfStatus5, so a function's activity flag and reached flag share a
    /// bit number across the two bytes.
    /// </summary>
    public class SfStatus7 : StatusBase, GARDEZO.Core.Safety.Monitoring.ISfStatus7
    {
        internal SfStatus7(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        public bool StoReached
        {
            get
            {
                return GetBool(0);
            }
        }

        public bool Ss1Reached
        {
            get
            {
                return GetBool(1);
            }
        }

        public bool Ss2Reached
        {
            get
            {
                return GetBool(2);
            }
        }

        public bool SqsReached
        {
            get
            {
                return GetBool(3);
            }
        }

        public bool SsrReached
        {
            get
            {
                return GetBool(4);
            }
        }

        public bool Sls1Reached
        {
            get
            {
                return GetBool(5);
            }
        }

        public bool Sls2Reached
        {
            get
            {
                return GetBool(6);
            }
        }

        public bool Sls3Reached
        {
            get
            {
                return GetBool(7);
            }
        }
    }
}
namespace GARDEZO.Safety.Monitoring
{
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Bits 0 to 4 follow SfStatus6's order, with Sos added at bit 5 and Sbc at bit 6; bit 7 has no
    /// property.
    /// </summary>
    public class SfStatus8 : StatusBase, GARDEZO.Core.Safety.Monitoring.ISfStatus8
    {
        internal SfStatus8(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        public bool SdiPlusReached
        {
            get
            {
                return GetBool(0);
            }
        }

        public bool SdiMinusReached
        {
            get
            {
                return GetBool(1);
            }
        }

        public bool SsmReached
        {
            get
            {
                return GetBool(2);
            }
        }

        public bool SmsReached
        {
            get
            {
                return GetBool(3);
            }
        }

        public bool SarReached
        {
            get
            {
                return GetBool(4);
            }
        }

        public bool SosReached
        {
            get
            {
                return GetBool(5);
            }
        }

        public bool SbcReached
        {
            get
            {
                return GetBool(6);
            }
        }
    }
}
namespace GARDEZO.Safety.Monitoring
{
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Mixes input, output and limit states in one byte: Din1 to Din4 at bits 0 to 3, Dout1 and
    /// Dout2 at bits 4 and 5, and the two SSM limits at bits 6 and 7, so all eight bits are mapped.
    /// </summary>
    public class SfStatus9 : StatusBase, GARDEZO.Core.Safety.Monitoring.ISfStatus9
    {
        internal SfStatus9(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        public bool Din1State
        {
            get
            {
                return GetBool(0);
            }
        }

        public bool Din2State
        {
            get
            {
                return GetBool(1);
            }
        }

        public bool Din3State
        {
            get
            {
                return GetBool(2);
            }
        }

        public bool Din4State
        {
            get
            {
                return GetBool(3);
            }
        }

        public bool Dout1State
        {
            get
            {
                return GetBool(4);
            }
        }

        public bool Dout2State
        {
            get
            {
                return GetBool(5);
            }
        }

        public bool SsmAboveMaxLimit
        {
            get
            {
                return GetBool(6);
            }
        }

        public bool SsmBelowMinLimit
        {
            get
            {
                return GetBool(7);
            }
        }
    }
}
namespace GARDEZO.Safety.Monitoring
{
    using GARDEZO.Common.Utils.Base;
    using GARDEZO.Common.Utils.Conversion;
    /// <summary>
    /// Size 1 is the length of the array made when data is null, and that zeroed byte makes every
    /// flag read false.
    /// </summary>
    public class StatusBase : DataPointerBase
    {
        internal const int Size = 1;

        internal StatusBase(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data ?? new byte[1], data == null ? 0 : offset, isLittleEndian)
        {
        }

        /// <summary>
        /// Read from ar on every flag query, so no value is cached.
        /// </summary>
        byte Value
        {
            get
            {
                return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            }
        }

        /// <summary>
        /// Masks one bit of the byte: with number 6 and byte 0x40, 0x40 &amp; 0x40 is nonzero, so
        /// the result is true. Numbers 8 to 31 read false because a byte has no such bits.
        /// </summary>
        protected bool GetBool(int number)
        {
            return (Value & (1 << number)) != 0;
        }
    }
}
