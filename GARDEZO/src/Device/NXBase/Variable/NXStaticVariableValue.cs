/*
 * Variable value whose text is fixed at construction: ValueAsString returns that string and
 * discards assignments, and GetFormattedValue returns it as well, falling back to the base
 * formatting of the byte data only when the string is null.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Device.Base.Variable;

namespace GARDEZO.Device.NXBase.Variable
{
    public class NXStaticVariableValue : VariableValue
    {
        private readonly string _staticValueString;

        public NXStaticVariableValue(string staticValueString, ushort dataType, bool isLittleEndian, byte[] data = null, int offset = 0, int size = 0, string defaultFormatter = null) : base(dataType, isLittleEndian, data, offset, size, defaultFormatter)
        {
            _staticValueString = staticValueString;
        }
        public override string ValueAsString { get { return _staticValueString; } set { } }
        public override string GetFormattedValue(string formatter = null)
        {
            return _staticValueString ?? base.GetFormattedValue(formatter);
        }
    }
}
