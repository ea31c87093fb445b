using System.Collections.Generic;

namespace WLCP.Core.Device
{
    /// <summary>
    /// A value recorded with an alarm.
    /// </summary>
    public interface IDeviceAlarmDetail
    {
        string Text { get; }

        string Help { get; }

        string Unit { get; }

        IDictionary<double, double> TimeValuePairs { get; }
    }
}
