/*
 * Simulated parameter whose Name and HelpText are text ids resolved through the parser on each
 * read. Its value is held in a DeviceParameterValue, and whether it is visible depends on another
 * parameter, the Hider.
 */
using WLCP.Core.Device;
using System.Collections.Generic;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator
{
    public class DeviceParameter : IDeviceParameter, IDeviceNameValueParameter
    {
        private readonly IXmlParser _parser;
        private string _name;
        private string _helpText;
        /// <summary>
        /// Starts as an empty value object, so Value works before DeviceValue is replaced.
        /// </summary>
        private DeviceParameterValue _deviceValue = new DeviceParameterValue();

        public DeviceParameter(IXmlParser parser)
        {
            _parser = parser;
        }

        public string Name
        {
            get => _parser == null ? _name : _parser.GetValueById(_name);
            set => _name = value;
        }

        public string HelpText
        {
            get => _parser == null ? _helpText : _parser.GetValueById(_helpText);
            internal set => _helpText = value;
        }

        public string Min { get; internal set; }

        public string Max { get; internal set; }

        public double NumericMin { get; internal set; }

        public double NumericMax { get; internal set; }

        public int DecimalCount { get; internal set; }

        public string Formatter { get; internal set; }

        public string Step { get; }

        public string Unit { get; internal set; }

        public ParameterType Type { get; internal set; }

        public bool IsReadOnly { get; internal set; }

        public IList<INameValuePair> ValueOptions { get; internal set; }

        public bool IsArray { get; internal set; }

        public string Identifier { get; internal set; }

        internal DeviceParameter Hider { get; set; }

        public string Value
        {
            // A null stored string reads back as an empty string, so callers of this property
            // never get null.
            get => _deviceValue.ValueAsString != null ? _deviceValue.ValueAsString : "";
            set => _deviceValue.ValueAsString = value;
        }

        /// <summary>
        /// Example: a Hider whose Value is "1" makes this false; a Hider value of "0", or no Hider
        /// at all, leaves the parameter visible.
        /// </summary>
        internal bool IsVisible { get => Hider == null || Hider.Value != "1"; }

        internal DeviceParameterValue DeviceValue
        {
            get => _deviceValue;
            set => _deviceValue = value;
        }

        /// <summary>
        /// Callers going through IDeviceParameter get the whole value object, while the class's own
        /// Value property returns only its string.
        /// </summary>
        IDeviceParameterValue IDeviceParameter.Value => DeviceValue;
    }
}
