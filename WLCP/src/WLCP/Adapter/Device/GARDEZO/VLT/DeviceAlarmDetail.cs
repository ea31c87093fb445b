/*
 * Wraps one detail element of a fault. Text and help are resolved through the parser on each read,
 * and the entries of the "Value" child are turned into a numeric key/value map.
 */
using GARDEZO.Core.Common.Fault;
using System;
using System.Collections.Generic;
using System.Globalization;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.GARDEZO.VLT
{
    public class DeviceAlarmDetail : IDeviceAlarmDetail
    {
        private readonly IFaultElement _element;
        private readonly IXmlParser _parser;

        public DeviceAlarmDetail(IFaultElement element, IXmlParser parser)
        {
            _element = element;
            _parser = parser;
        }

        public string Text => _parser.GetValueById(_element.Name);

        public string Help => _parser.GetValueById(_element["HelpText"].Value);

        public string Unit => _element["Unit"].Value;

        public IDictionary<double, double> TimeValuePairs
        {
            get
            {
                // Null, not an empty map, when the element has no "Value" child.
                if (!_element.Contains("Value")) return null;
                var valueCollection = _element["Value"];
                var pairings = new Dictionary<double, double>();
                for (var i = 0; i < valueCollection.Count; i++)
                {
                    pairings.Add(Convert.ToDouble(valueCollection[i].Name, CultureInfo.InvariantCulture), Convert.ToDouble(valueCollection[i].Value, CultureInfo.InvariantCulture));
                }

                return pairings;
            }
        }
    }
}
