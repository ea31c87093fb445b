/*
 * Holds validation details in a fixed byte layout. Operator and company names are 32-byte text
 * fields at 0 and 32, a 64-bit Unix time sits at 64, two 128-byte comments sit at 72 and 200, and
 * a status byte sits at 328. Strings and the time are converted on every access rather than
 * cached. SetDefaults and Clear reset the record through the same property setters.
 */
using System;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Safety.Container
{
    public class ValidationInformation : DataPointerBase,IValidationInformation
    {
        /// <summary>
        /// IsValidated reads true only when the status byte equals this value; any other value,
        /// such as 1, reads as false.
        /// </summary>
        private const byte ContainerValidated = 100;

        internal const int Size = 336;

        internal int OffsetForTest
        {
            get { return Offset; }
        }

        public ValidationInformation(byte[] data=null,bool initDefaults = false,int offset = 0, bool isLittleEndian = false) :
            base(data??new byte[Size], data==null?0: offset, isLittleEndian)
        {
            if (initDefaults)
            {
                SetDefaults();
            }
        }

        public string OperatorName
        {
            get { return CustomBitConverter.ToString(ar, Offset, 32); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, 32, true); }
        }

        public string CompanyName
        {
            get { return CustomBitConverter.ToString(ar, Offset + 32, 32); }
            set { CustomBitConverter.SetBytes(ar, Offset + 32, value, 32, true); }
        }

        public DateTime TimeStamp
        {
            get { return TimeConverter.ConvertUnixTimeUint64ToDateTime( CustomBitConverter.ToUInt64(ar, Offset + 64, IsLittleEndian)); }
            set { CustomBitConverter.SetBytes(ar, Offset + 64, TimeConverter.ConvertToUnixTimeUint64(value), IsLittleEndian); }
        }

        public string ValidationComment
        {
            get { return CustomBitConverter.ToString(ar, Offset + 64 + 8, 128); }
            set { CustomBitConverter.SetBytes(ar, Offset + 64 + 8, value, 128, true); }
        }

        public string VerificationComment
        {
            get { return CustomBitConverter.ToString(ar, Offset + 64 + 8 + 128, 128); }
            set { CustomBitConverter.SetBytes(ar, Offset + 64 + 8 + 128, value, 128, true); }
        }

        private byte IsValidatedByte
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 64 + 8 + 128 + 128, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 64 + 8 + 128 + 128, value, IsLittleEndian); }
        }

        public bool IsValidated
        {
            get { return IsValidatedByte == ContainerValidated; }
            // Writing false stores 0.
            set { IsValidatedByte = value? ContainerValidated:(byte)0; }
        }


        private void SetDefaults()
        {
            // The fixed timestamp is built through a 32-bit Unix-time conversion and then stored
            // as a 64-bit value by the TimeStamp setter.
            TimeStamp = TimeConverter.ConvertUnixTimeUInt32ToDateTime(1420070400);
            IsValidated = false;
        }

        public void Clear()
        {
            SetDefaults();
            OperatorName = String.Empty;
            CompanyName = String.Empty;
            ValidationComment = String.Empty;
        }
    }
}
