/*
 * Treats the byte buffer as equally sized elements of one data type and converts it to and from a
 * delimited string. The indexer builds a VariableValue over each element at index times Size, and
 * both formatting and the string setter walk those element offsets in order.
 */
using System;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Device.Base.Variable;

namespace GARDEZO.Device.NXBase.Variable
{
    public class NXArrayVariableValue : VariableValue
    {
        private readonly string _delimiter;

        /// <summary>
        /// Offset and size go to the base as zero; the delimiter is used only to join and split the
        /// string form.
        /// </summary>
        public NXArrayVariableValue(ushort dataType, bool isLittleEndian, byte[] data, string delimiter, string defaultFormatter = null) : base(dataType, isLittleEndian, data, 0, 0, defaultFormatter)
        {
            _delimiter = delimiter;
        }

        public override IVariableValue this[int index] => new VariableValue(DataType, IsLittleEndian, RawData, index * Size);
        public override IVariableValue this[string name] => throw new NotImplementedException();

        public override int Count => RawData.Length / Size;

        public override bool Contains(string name)
        {
            throw new NotImplementedException();
        }

        public override string GetFormattedValue(string formatter = null)
        {
            string outputString = string.Empty;
            for (int i = 0; i < Count; i++)
            {
                var tmp = this[i].GetFormattedValue(formatter);
                // Output stops at the first element after index 0 that formats as "0", and each
                // emitted element is followed by the delimiter, so elements 1, 2, 0, 5 with "."
                // give "1.2.".
                if (tmp == "0" && i != 0)
                {
                    break;
                }
                outputString += tmp + _delimiter;
            }
            return outputString;
        }

        public override string ValueAsString
        {
            get { return GetFormattedValue(null); }
            set
            {
                string[] tmpArray = value.Split(new[] {_delimiter}, StringSplitOptions.RemoveEmptyEntries);
                // The part count is checked against the IEC size of DataType before anything
                // changes, so a string that is too long throws and leaves the buffer as it was.
                if (RawData.Length < tmpArray.Length * IecTypeConverter.GetIecSize(DataType))
                {
                    throw new InvalidOperationException($"Value {value} is too large to fit into variable.");
                }

                // The buffer is zeroed first, so elements beyond the parsed parts read as zero and
                // end the formatted output.
                for (int i = 0; i < RawData.Length; i++)
                {
                    RawData[i] = 0;
                }

                for (int i = 0; i < tmpArray.Length; i++)
                {
                    var tmpValue = IecTypeConverter.GetBinaryValue(tmpArray[i], DataType, IsLittleEndian);

                    CustomBitConverter.SetBytes(RawData, i * Size, tmpValue);
                }
            }
        }

        public override double ValueAsDouble { get; set; }

        public override object UnformattedValue { get; set; }

        public override byte[] ValueAsBinary
        {
            get
            {
                return RawData;
            }
            set
            {
                RawData = value;
            }
        }
    }
}
