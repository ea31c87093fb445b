/*
 * Edits a numeric drive parameter as text. It checks the text against limits fixed once in the
 * constructor. The value is written back through the same converter that Format and TryParse use,
 * so what is shown, checked and sent agree on notation and decimals.
 */
using System.Threading.Tasks;
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// A number, edited as its text. Its limits are the parameter's Min and Max texts, else its
    /// numeric limits when they span a range; without either any number is taken.
    /// </summary>
    public class NumericParameter : EditableParameter<string>
    {
        private readonly INumericConverter _converter;

        public NumericParameter(IDeviceConnection connection, IDeviceParameter parameter, byte? index, INumericConverter converter)
            : base(connection, parameter, index)
        {
            _converter = converter;
            // Both texts must parse, or the numeric limits are used instead. Equal numeric limits,
            // such as 0 and 0, leave Min and Max null, so any number is taken.
            if (converter.TryParse(parameter.Min, out var min) && converter.TryParse(parameter.Max, out var max))
            {
                Min = min;
                Max = max;
            }
            else if (parameter.NumericMin < parameter.NumericMax)
            {
                Min = parameter.NumericMin;
                Max = parameter.NumericMax;
            }
        }

        public double? Min { get; }

        public double? Max { get; }

        public int Decimals => Parameter.DecimalCount;

        public string Unit => Parameter.Unit ?? string.Empty;

        public string MinText => Min.HasValue ? Format(Min.Value) : string.Empty;

        public string MaxText => Max.HasValue ? Format(Max.Value) : string.Empty;

        public bool TryParse(string text, out double value)
        {
            return _converter.TryParse(text, out value);
        }

        public string Format(double value)
        {
            return _converter.ToText(value, Decimals);
        }

        public override bool IsValid(string value)
        {
            // Min and Max are always set together, so testing Min alone covers both. For example,
            // with limits 0 to 10, "12" is rejected and "7,5" on a comma culture is accepted as
            // 7.5.
            return _converter.TryParse(value, out var number)
                && (!Min.HasValue || (number >= Min.Value && number <= Max.Value));
        }

        protected override string FromDevice(IDeviceParameterValue value)
        {
            return value?.ValueAsString ?? string.Empty;
        }

        protected override Task<int> SetAsync(IDevice device, IDeviceParameter parameter, IDeviceParameterValue element, string value)
        {
            _converter.TryParse(value, out var number);
            // The drive gets the text re-formatted with a dot and the parameter's decimals. For
            // example, "1,5" with 2 decimals is written as "1.50".
            return device.SetParameterValueAsync(parameter, element, Format(number));
        }
    }
}
