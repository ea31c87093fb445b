using System.Collections.Generic;

namespace WLCP.Core.Device
{
    /// <summary>
    /// An alarm or warning of the drive, active or from the log.
    /// </summary>
    public interface IDeviceAlarm
    {
        string Identifier { get; }

        string Name { get; }

        string Help { get; }

        string Value { get; }

        string Time { get; }

        string Type { get; }

        int Index { get; }

        bool IsAlarm { get; }

        bool IsActive { get; }

        IList<IDeviceAlarmDetail> AlarmDetails { get; }
    }
}
