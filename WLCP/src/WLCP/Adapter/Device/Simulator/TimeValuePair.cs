/*
 * Value string tagged with an identifier and a numeric time offset, set only internally.
 */
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.Simulator
{
    public class TimeValuePair : ITimeValuePair
    {
        public string Value { get; internal set; }

        public long TimeOffset { get; internal set; }

        public string Identifier { get; internal set; }
    }
}
