/*
 * Option entry pairing a display name with an integer value.
 */
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.Simulator
{
    public class NameValuePair : INameValuePair
    {
        public string Name { get; internal set; }

        public int Value { get; internal set; }
    }
}
