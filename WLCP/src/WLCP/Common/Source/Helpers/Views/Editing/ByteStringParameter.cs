using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// A byte string, shown as its bytes in decimal joined by the parameter's formatter ("." when
    /// it has none), e.g. "10.11.12", and written as bytes.
    /// </summary>
    public class ByteStringParameter : EditableParameter<string>
    {
        private readonly string _separator;

        public ByteStringParameter(IDeviceConnection connection, IDeviceParameter parameter, byte? index)
            : base(connection, parameter, index)
        {
            _separator = string.IsNullOrEmpty(parameter.Formatter) ? "." : parameter.Formatter;
        }

        public override bool IsValid(string value)
        {
            return ToBytes(value) != null;
        }

        protected override string FromDevice(IDeviceParameterValue value)
        {
            return value?.ValueAsBinary != null
                ? string.Join(_separator, value.ValueAsBinary.Select(b => b.ToString(CultureInfo.InvariantCulture)))
                : value?.ValueAsString ?? string.Empty;
        }

        protected override Task<int> SetAsync(IDevice device, IDeviceParameter parameter, IDeviceParameterValue element, string value)
        {
            return device.SetParameterValueAsync(parameter, element, valueAsBinary: ToBytes(value));
        }

        /// <summary>
        /// The bytes of the text, or null when a part is not a number from 0 to 255.
        /// </summary>
        private byte[] ToBytes(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            var parts = value.Split(new[] { _separator }, System.StringSplitOptions.None);
            var bytes = new byte[parts.Length];
            for (var i = 0; i < parts.Length; i++)
            {
                if (!byte.TryParse(parts[i].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out bytes[i]))
                {
                    return null;
                }
            }

            return bytes;
        }
    }
}
