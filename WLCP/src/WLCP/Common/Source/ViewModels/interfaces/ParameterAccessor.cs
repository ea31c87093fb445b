using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels.interfaces
{
    /// <summary>
    /// A drive parameter and its current value as a status tile shows it. The value carries the
    /// unit ("50.0 Hz"); an empty slot of the drive (no parameter) leaves every member null.
    /// </summary>
    public class ParameterAccessor : IParameterViewModel
    {
        public ParameterAccessor(IDeviceParameter parameter, string value)
        {
            if (parameter == null)
            {
                return;
            }

            Identifier = parameter.Identifier;
            Name = parameter.Name;
            Type = parameter.Type;
            Formatter = parameter.Formatter;
            Value = string.IsNullOrEmpty(parameter.Unit) || string.IsNullOrEmpty(value) ? value : $"{value} {parameter.Unit}";
        }

        public string Identifier { get; }

        public string Name { get; }

        public string Value { get; }

        public ParameterType Type { get; }

        /// <summary>
        /// "HEX" or "BIN" for values shown as they are; otherwise the value splits into number and
        /// unit.
        /// </summary>
        public string Formatter { get; }
    }
}
