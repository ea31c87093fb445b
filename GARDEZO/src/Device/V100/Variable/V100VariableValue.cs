/*
 * Adds device-specific special formatting to the base variable value: a formatter string that is a
 * number below 10 selects a fixed rendering, and any other formatter goes to the base class.
 * Numbers 1 to 4 split the value into two parts and format them through a formatted value built
 * from a referenced formatter, while 5 and 6 give fixed-width binary text. The formatter service
 * and reference factory kept here are shared with derived classes.
 */
using System;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.Base.Variable;

namespace GARDEZO.Device.V100.Variable
{
    public class V100VariableValue : VariableValue
    {
        protected readonly IExtendedVariableValueFormatterService VariableValueFormatterService;
        protected readonly IReferenceFactory ReferenceFactory;

        public V100VariableValue(ushort dataType, IReferenceFactory referenceFactory, IExtendedVariableValueFormatterService variableValueFormatterService = null,
            byte[] data = null, int offset = 0, bool isLittleEndian = true, int size = 0, string defaultFormatter = null)
            : base(dataType, isLittleEndian, data, offset, size, defaultFormatter)
        {
            VariableValueFormatterService = variableValueFormatterService;
            ReferenceFactory = referenceFactory;
        }

        public override string GetFormattedValue(string formatter = null)
        {
            ushort formatterNumber;
            // either parse special format number, or return simple formatted value
            if (!ushort.TryParse(formatter, out formatterNumber))
            {
                return base.GetFormattedValue(formatter);
            }
            // Numbers from 10 up, like a null or non-numeric formatter, go to the base formatting.
            if (formatterNumber >= 10)
            {
                return base.GetFormattedValue(formatter);
            }

            return FormatSpecialCase((byte) formatterNumber);
        }

        /// <summary>
        /// Numbers without a case, and cases 1 to 4 when the service is missing, return the base
        /// formatted value unchanged.
        /// </summary>
        private string FormatSpecialCase(byte number)
        {
            var value = base.GetFormattedValue();

            IReference referenceToRead = null;
            ushort dataType = 0;
            switch (number)
            {
                    case 1:
                    referenceToRead = ReferenceFactory.CreateHmiMtrReference(171, 441, 9);
                    dataType = 1012;
                    break;
                case 2:
                    referenceToRead = ReferenceFactory.CreateHmiMtrReference(171, 441, 10);
                    dataType = 1007;
                    break;
                case 3:
                    referenceToRead = ReferenceFactory.CreateHmiMtrReference(171, 441, 11);
                    dataType = 1006;
                    break;
                case 4:
                    referenceToRead = ReferenceFactory.CreateHmiMtrReference(171, 441, 12);
                    dataType = 1005;
                    break;
                case 5:
                    // Binary text padded to 8 digits and cut to the last 8, so only the low 8 bits
                    // show. Example: 5 gives "00000101", 300 gives "00101100".
                    value = Convert.ToString(Convert.ToInt64(UnformattedValue), 2).ToUpper();
                    value = value.PadLeft(8, '0');
                    value = value.Substring(value.Length - 8, 8);
                    break;
                case 6:
                    // Same as case 5 with 16 digits, keeping the low 16 bits.
                    value = Convert.ToString(Convert.ToInt64(UnformattedValue), 2).ToUpper();
                    value = value.PadLeft(16, '0');
                    value = value.Substring(value.Length - 16, 16);
                    break;
                }

            if (VariableValueFormatterService == null || referenceToRead == null)
            {
                return value;
            }

            var formatterValue = VariableValueFormatterService.GetFormatter(referenceToRead);

            // The value is split into hundreds and remainder plus one before formatting. Example:
            // 1234 sets member 0 to 12 and member 1 to 35.
            var intVal = Convert.ToUInt32(UnformattedValue);
            // Built without data, so its members come only from the layout of dataType and are
            // filled by the two assignments below.
            var formattedVariableValue = new Formatting.V100FormattedVariableValue(dataType, VariableValueFormatterService, ReferenceFactory);
            formattedVariableValue[0].UnformattedValue = intVal / 100;
            formattedVariableValue[1].UnformattedValue = (intVal % 100) + 1;

            return formattedVariableValue.GetFormattedValue(formatterValue);
        }

        /// <summary>
        /// Marks data type 253 for the base class's null-terminated string handling.
        /// </summary>
        protected override bool IsNullTerminatedStringType => DataType == 253;

    }
}
