/*
 * Wraps one alarm detail element, exposing its name, help text and unit, and turning its Value
 * children into a numeric map.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Platform.Data.Collection;
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.GARDEZO.Welvovia
{
    public class DeviceAlarmDetail : IDeviceAlarmDetail
    {
        private readonly IFaultElement _element;

        public DeviceAlarmDetail(IFaultElement element)
        {
            _element = element;
        }

        public string Text => _element.Name;
        public string Help => _element["HelpText"].Value;
        public string Unit => _element["Unit"].Value;

        public IDictionary<double, double> TimeValuePairs {
            get {
                // Returns null, not an empty map, when the element has no Value child.
                if (!_element.Contains("Value"))
                {
                    return null;
                }

                var details = _element["Value"];
                var retValue = new Dictionary<double, double>();
                for (var i = 0; i < details.Count; i++)
                {
                    // Each child's Name becomes the key and its Value the value, both parsed with
                    // invariant culture, so "1.5" reads the same in any locale. A repeated key
                    // makes Add throw.
                    retValue.Add(Convert.ToDouble(details[i].Name, CultureInfo.InvariantCulture), Convert.ToDouble(details[i].Value, CultureInfo.InvariantCulture));
                }

                return retValue;
            }
        }
    }
}
