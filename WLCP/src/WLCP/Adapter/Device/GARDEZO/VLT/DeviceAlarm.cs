/*
 * Wraps a fault element from the drive library as an alarm. Number, value, time and type are read
 * straight from named child elements on every access. Name and help text are resolved through the
 * XML parser's id lookup. The detail list is rebuilt as new DeviceAlarmDetail wrappers that share
 * the same parser.
 */
using GARDEZO.Core.Common.Fault;
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.GARDEZO.VLT
{
    public class DeviceAlarm : IDeviceAlarm
    {
        private readonly IFaultElement _faultElement;
        private readonly IXmlParser _parser;

        public DeviceAlarm(IFaultElement faultElement, IXmlParser parser)
        {
            _faultElement = faultElement;
            _parser = parser;
        }

        public string Identifier => _faultElement["Number"].Value;

        public string Name => _parser.GetValueById(_faultElement.Name);

        public string Help => _parser.GetValueById(_faultElement["HelpText"].Value);
        public string Value => _faultElement["Value"].Value;
        public string Time => _faultElement["Time"].Value;
        public string Type => _faultElement["Type"].Value;
        public int Index { get; set; }
        /// <summary>
        /// Any type other than exactly "Warning" counts as an alarm, including an empty or
        /// unexpected type string.
        /// </summary>
        public bool IsAlarm => _faultElement["Type"].Value != "Warning";
        public bool IsActive { get; internal set; }
        public IList<IDeviceAlarmDetail> AlarmDetails
        {
            get
            {
                // Returns null rather than an empty list when there is no "Details" child. Each
                // read builds a fresh list, so changing it does not change the fault.
                if (!_faultElement.Contains("Details")) return null;
                var details = _faultElement["Details"];
                var detailList = new List<IDeviceAlarmDetail>();
                for (var i = 0; i < details.Count; i++)
                {
                    detailList.Add(new DeviceAlarmDetail(details[i], _parser));
                }

                return detailList;
            }
        }
    }
}
