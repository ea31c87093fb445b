/*
 * Packs twelve on/off flags into one 16-bit word at Offset, with one bit per property from bit 0
 * (STO) to bit 11 (SDI). Every flag accessor goes through SetBool or GetBool, which read the whole
 * word via Value, change or test one bit, and write the word back. The other bits are therefore
 * preserved, and bits 12 to 15 are never changed by these accessors. There is no initDefaults
 * option, so the flags start as whatever the buffer holds, all false for a new one.
 */
using System;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Safety.Container
{
    public class InUse : DataPointerBase, IInUse
    {
        internal const int Size = 2;

        /// <summary>
        /// A null data gives a new two-byte zero buffer and ignores the offset argument.
        /// </summary>
        public InUse(byte[] data = null, int offset = 0, bool isLittleEndian = false) :
            base( data??new byte[Size],data==null?0: offset, isLittleEndian)
        {
            
        }

        private UInt16 Value
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        public bool STO
        {
            get { return GetBool(0); }
            set { SetBool(value, 0); }
        }

        public bool SS1
        {
            get { return GetBool(1); }
            set { SetBool(value, 1); }
        }

        public bool SS2
        {
            get { return GetBool(2); }
            set { SetBool(value, 2); }
        }

        public bool SQS
        {
            get { return GetBool(3); }
            set { SetBool(value, 3); }
        }

        public bool SOS
        {
            get { return GetBool(4); }
            set { SetBool(value, 4); }
        }

        public bool SBC
        {
            get { return GetBool(5); }
            set { SetBool(value, 5); }
        }

        public bool SLS
        {
            get { return GetBool(6); }
            set { SetBool(value, 6); }
        }

        public bool SSR
        {
            get { return GetBool(7); }
            set { SetBool(value, 7); }
        }

        public bool SMS
        {
            get { return GetBool(8); }
            set { SetBool(value, 8); }
        }

        public bool SSM
        {
            get { return GetBool(9); }
            set { SetBool(value, 9); }
        }

        public bool SAR
        {
            get { return GetBool(10); }
            set { SetBool(value, 10); }
        }

        public bool SDI
        {
            get { return GetBool(11); }
            set { SetBool(value, 11); }
        }



        /// <summary>
        /// Read-modify-write of the whole word: with Value 0x0005 (STO and SS2 set), SetBool(true,
        /// 1) writes 0x0007, and SetBool(false, 0) then writes 0x0006.
        /// </summary>
        private void SetBool(bool value, int number)
        {
            if (value)
            {
                Value = (UInt16)(Value | (1 << number));
            }
            else
            {
                Value = (UInt16)(Value & (~(1 << number)));
            }
        }

        /// <summary>
        /// Returns true for any nonzero masked result, so only the requested bit decides the
        /// answer.
        /// </summary>
        private bool GetBool(int number)
        {
            return (Value & (1 << number)) != 0;
        }

    }
}
