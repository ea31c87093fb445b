/*
 * Fixed list of eight simulated alarms, built anew on each call. Name and Help are text ids that
 * DeviceAlarm resolves through the parser when read, and IsAlarm is set only for A1, A2 and A4.
 */
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers
{
    public static class FC302MockAlarms
    {
        /// <summary>
        /// Some ids repeat: help 7972 appears for both A4 and A6, and 7973 is A5's name and A7's
        /// help, so those alarms show matching text.
        /// </summary>
        public static List<IDeviceAlarm> GetAlarms(IXmlParser parser) => new List<IDeviceAlarm>
            {
                new DeviceAlarm(parser) {Identifier = "[A1]", Name = "7969", IsAlarm = true, Help = "7970", Type="Trip"},
                new DeviceAlarm(parser) {Identifier = "[A2]", Name = "3125", IsAlarm = true, Help = "2042", Type="Trip"},
                new DeviceAlarm(parser) {Identifier = "[A3]", Name = "7965", Help = "7966", Type="Warning" },
                new DeviceAlarm(parser) {Identifier = "[A4]", Name = "7971", IsAlarm = true, Help = "7972", Type="Warning"},
                new DeviceAlarm(parser) {Identifier = "[A5]", Name = "7973", Help = "7974", Type="Alarm"},
                new DeviceAlarm(parser) {Identifier = "[A6]", Name = "3115", Help = "7972", Type="Alarm"},
                new DeviceAlarm(parser) {Identifier = "[A7]", Name = "3113", Help = "7973", Type="Alarm"},
                new DeviceAlarm(parser) {Identifier = "[A8]", Name = "3111", Help = "2048", Type="Alarm"}
            };
    }
}
