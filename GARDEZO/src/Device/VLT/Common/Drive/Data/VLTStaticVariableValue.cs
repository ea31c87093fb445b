/*
 * Wraps a variable value that may carry a fixed display string. When that string is present,
 * formatting returns it instead of decoding the raw bytes. The binary and numeric members
 * inherited from VLTVariableValue still work on the data as usual.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Device.VLT.Common.Variable;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Variable;

namespace GARDEZO.Device.VLT.Common.Drive.Data
{
    public class VLTStaticVariableValue : VLTVariableValue
    {
        readonly string _staticValueString;

        public VLTStaticVariableValue(string staticValueString, ushort dataType, bool isLittleEndian, byte[] data = null,
            int offset = 0, int size = 0, string defaultFormatter = null) : base(dataType, isLittleEndian, data, offset,
            size, defaultFormatter)
        {
            _staticValueString = staticValueString;

            // Setting this attribute lets code that inspects Attributes tell the value apart. A
            // null string leaves the attributes unchanged.
            if (_staticValueString != null)
                Attributes |= VariableAttributes.HasStaticStringValue;
        }

        public override string ValueAsString
        {
            get
            {
                return base.ValueAsString;
            }
            // Assignments are discarded, so the string form can never change the underlying bytes.
            set
            {
            }
        }

        public override string GetFormattedValue(string formatter = null)
        {
            // The static string takes priority over any requested formatter.
            if (_staticValueString != null)
                return _staticValueString;

            return base.GetFormattedValue(formatter);
        }
    }
}
