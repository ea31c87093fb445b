/*
 * Wraps a fault element as a device alarm, reading most properties by key from the element on
 * every access. IsActive is the only state set here; it defaults to true and can be changed only
 * within the assembly. AlarmDetails builds a new list of detail wrappers on each read.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Platform.Data.Collection;
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.GARDEZO.Welvovia
{
    public class DeviceAlarm : IDeviceAlarm
    {
        private readonly IFaultElement _faultElement;

        public DeviceAlarm(IFaultElement faultElement, bool active = true)
        {
            _faultElement = faultElement;
            IsActive = active;
        }

        public string Identifier => _faultElement["Fcode"].Value;
        public string Name => _faultElement.Name;
        public string Help => "";
        public string Value => _faultElement["Subcode"].Value;
        public string Time => _faultElement["Time"].Value;
        /// <summary>
        /// Any Ftype other than exactly "Warning" counts as an alarm, and the comparison is
        /// case-sensitive.
        /// </summary>
        public bool IsAlarm => _faultElement["Ftype"].Value != "Warning";
        public bool IsActive { get; internal set; }
        public string Type => _faultElement["Ftype"].Value;
        public int Index { get; set; }

        public IList<IDeviceAlarmDetail> AlarmDetails
        {
            get
            {
                // Without a Details child this returns null, not an empty list, so callers must
                // check for null.
                if (!_faultElement.Contains("Details"))
                {
                    return null;
                }

                var details = _faultElement["Details"];
                var retValue = new List<IDeviceAlarmDetail>();
                for (var i = 0; i < details.Count; i++)
                {
                    retValue.Add(new DeviceAlarmDetail(details[i]));
                }

                return retValue;
            }
        }
    }
}
