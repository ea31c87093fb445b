/*
 * Simulated alarm entry whose Name and Help are resolved through the parser when one was supplied.
 * In that case the stored strings act as text ids; without a parser they are returned unchanged.
 */
using WLCP.Core.Device;
using WLCP.Core.XmlParser;
using System.Collections.Generic;

namespace WLCP.Adapter.Device.Simulator
{
    public class DeviceAlarm : IDeviceAlarm
    {
        private readonly IXmlParser _parser;
        private string _name;
        private string _helpText;

        public DeviceAlarm() { }

        public DeviceAlarm(IXmlParser parser)
        {
            _parser = parser;
        }

        public string Name
        {
            // Resolution happens on every read while the setter stores the raw id, so a value
            // assigned here reads back as the parser's text for that id, not as written.
            get => _parser == null ? _name : _parser.GetValueById(_name);
            set => _name = value;
        }

        public string Help
        {
            get => _parser == null ? _helpText : _parser.GetValueById(_helpText); 
            internal set => _helpText = value;
        }

        public string Value { get; }

        public string Time { get; }

        public bool IsAlarm { get; internal set; }

        public bool IsActive { get; }

        public string Identifier { get; internal set; }

        public string Type { get; internal set; }

        public int Index { get; set; }

        public IList<IDeviceAlarmDetail> AlarmDetails { get; }
    }
}
