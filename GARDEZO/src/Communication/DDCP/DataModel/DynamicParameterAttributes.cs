/*
 * Reads a parameter attribute record at Offset, and its length depends on the value width given to
 * the constructor. The record holds an error byte, an access byte, minimum and maximum limits of
 * that width each, a unit-text character count and the UTF-16 unit text.
 */
using System.Text;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel {
    public class DynamicParameterAttributes : DataPointerBase, IDynamicParameterAttributes {
        private readonly int _parameterValueLength;

        internal DynamicParameterAttributes(int parameterValueLength, byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) {
          
            this._parameterValueLength = parameterValueLength;
        }

        public ParameterError Error => (ParameterError)CustomBitConverter.ToByte(ar, this.Offset, IsLittleEndian);

        public ParameterAccess ParameterAccess =>
            (ParameterAccess)CustomBitConverter.ToByte(ar, this.Offset + 1, IsLittleEndian);

        public byte[] ParameterMinLimit =>
            CustomBitConverter.ToByteArray(ar, this.Offset + 2, this._parameterValueLength);

        public byte[] ParameterMaxLimit =>
            CustomBitConverter.ToByteArray(ar, this.Offset + 2 + this._parameterValueLength, this._parameterValueLength);

        /// <summary>
        /// The stored count is in characters, and doubling it gives bytes. Example: width 4 and
        /// count 3 read the count at Offset+10 and the text from Offset+11 over 6 bytes, and Size
        /// becomes 3 + 8 + 6 = 17.
        /// </summary>
        private byte UnitTextLength => (byte)(CustomBitConverter.ToByte(ar, this.Offset + 2 + 2 * this._parameterValueLength, IsLittleEndian) * 2);

        public string UnitText => Encoding.Unicode.GetString( ar, this.Offset + 3 + 2 * this._parameterValueLength , this.UnitTextLength);

        internal int Size => 3 + 2 * this._parameterValueLength + this.UnitTextLength; // count of bytes
    }
}
