/*
 * Adds a few numeric format codes that render the value as an I/O slot label; any other formatter
 * goes to the base formatting.
 */
using System;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.Base.Variable;

namespace GARDEZO.Device.NXBase.Variable
{
    public class NXVariableValue : VariableValue
    {
        public NXVariableValue(ushort dataType, bool isLittleEndian, byte[] data = null, int offset = 0, int size = 0, string defaultFormatter = null) : base(dataType, isLittleEndian, data, offset, size, defaultFormatter)
        {
        }

        public override string GetFormattedValue(string formatter = null)
        {
            string format = formatter ?? DefaultFormatter;

            ushort specialCase;
            // Only a formatter that parses as an unsigned number below 10 is taken as a code, so
            // "12" or "N2" falls through to the base.
            if (ushort.TryParse(format, out specialCase)) //check if the format is extended special case format
            {
                if (specialCase < 10) //all of the special cases are only when formatter value is less than 10
                {
                    return FormatSpecialCase((byte)specialCase);
                }
            }
            return base.GetFormattedValue(format);
        }

        private string FormatSpecialCase(byte number)
        {
            int tmp = Convert.ToInt32(GetValueAsDouble());
            string value = null;
            switch (number)
            {
                case 1:
                    value = "DigIN:";
                    break;
                case 2:
                    value = "DigOUT:";
                    break;
                case 3:
                    value = "AnIN:";
                    break;
                case 4:
                    value = "AnOUT:";
                    break;
            }
            // Codes other than 1 to 4 use the base formatting called with no formatter argument.
            if (value == null)
            {
                return base.GetFormattedValue();
            }
            // The value is rounded to an int. From 0 to 9 it gives "0." and the value plus one;
            // otherwise the tens become a letter from 'A' and the units plus one follow. Code 1
            // with 23 gives "DigIN:B.4", and with 3 gives "DigIN:0.4".
            if (tmp / 10 == 0)
            {
                return value + "0." + (tmp + 1);
            }
            return value + ((char)((tmp / 10) + 64)) + "." + ((tmp % 10) + 1);
        }

    }
}
