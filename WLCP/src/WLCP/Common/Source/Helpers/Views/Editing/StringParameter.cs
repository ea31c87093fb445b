/*
 * Edits a drive parameter as free text and writes it to the drive exactly as entered.
 */
using System.Threading.Tasks;
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// A text value, written as text.
    /// </summary>
    public class StringParameter : EditableParameter<string>
    {
        public StringParameter(IDeviceConnection connection, IDeviceParameter parameter, byte? index)
            : base(connection, parameter, index)
        {
        }

        public override bool IsValid(string value)
        {
            // Any non-null text is valid, the empty text included.
            return value != null;
        }

        protected override string FromDevice(IDeviceParameterValue value)
        {
            // A missing value or missing text reads as empty text.
            return value?.ValueAsString ?? string.Empty;
        }

        protected override Task<int> SetAsync(IDevice device, IDeviceParameter parameter, IDeviceParameterValue element, string value)
        {
            // The text is written unchanged, with no trimming or formatting.
            return device.SetParameterValueAsync(parameter, element, value);
        }
    }
}
