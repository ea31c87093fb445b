using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Error;

namespace GARDEZO.Safety
{
    /// <summary>
    /// Represents a safety error. 
    /// </summary>
    public class Error : DataPointerBase, IError
    {
        private const int ErrorClassOffset = 0;
        private const int ErrorClassSize = sizeof(byte);
        private const int ErrorSourceOffset = ErrorClassOffset + ErrorClassSize;
        private const int ErrorSourceSize = sizeof(byte);
        private const int ErrorNumberOffset = ErrorSourceOffset + ErrorSourceSize;
        private const int ErrorNumberSize = sizeof(byte);
        /// <summary>
        /// The layout is four single bytes: class and controller, source, number, then info.
        /// </summary>
        private const int ErrorInfoOffset = ErrorNumberOffset+ErrorNumberSize;

        public Error(byte[] data=null, int offset=0, bool isLittleEndian=false) : base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        /// Additional info can be send by some error sources.
        /// </summary>
        public byte ErrorInfo => CustomBitConverter.ToByte(ar, Offset + ErrorInfoOffset, IsLittleEndian);

        /// <summary>
        /// All error numbers are positive.
        /// This is the error number send by the FSU board. 
        /// It is a positive value without the leading bit (0x80).
        /// </summary>
        public byte ErrorNumber => (byte) (ErrorNumberValue & 0x7f);

        /// <summary>
        /// The raw byte still carries bit 0x80. For example, 0x85 gives ErrorNumber 5.
        /// </summary>
        internal byte ErrorNumberValue => CustomBitConverter.ToByte(ar, Offset + ErrorNumberOffset, IsLittleEndian);

        public ErrorSource Source => (ErrorSource) CustomBitConverter.ToByte(ar, Offset + ErrorSourceOffset, IsLittleEndian);

        public byte ClassAndController => CustomBitConverter.ToByte(ar, Offset + ErrorClassOffset, IsLittleEndian);

        /// <summary>
        /// The upper nibble is the class and the low two bits are the controller; bits 2 and 3 are
        /// ignored.
        /// </summary>
        public ErrorClass Class => (ErrorClass) ((ClassAndController & 0xf0) >> 4);

        public SourceController Controller => (SourceController) (ClassAndController & 0x03);
    }
}
