/*
 * Holds a parameter value in several forms (string, bytes, time span, date time), plus option
 * entries and a list of child values.
 */
using WLCP.Core.Device;
using System;
using System.Collections.Generic;

namespace WLCP.Adapter.Device.Simulator
{
    public class DeviceParameterValue : IDeviceParameterValue
    {
        public string Name { get; internal set; }

        public string ValueAsString { get; internal set; }

        public byte[] ValueAsBinary { get; internal set; }

        public TimeSpan? ValueAsTimeSpan { get; internal set; }

        public DateTime? ValueAsDateTime { get; internal set; }

        public IList<INameValuePair> ValueOptions { get; internal set; } = new List<INameValuePair>();

        /// <summary>
        /// Takes a byte index into Values, so only the first 256 entries are reachable this way.
        /// Count is set separately and is not derived from Values.
        /// </summary>
        public IDeviceParameterValue this[byte index] => Values[index];

        public int Count { get; internal set; }

        internal List<IDeviceParameterValue> Values { get; } = new List<IDeviceParameterValue>();
    }
}
