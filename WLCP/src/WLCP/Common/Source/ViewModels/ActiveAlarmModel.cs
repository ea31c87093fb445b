using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// One row of the active alarms: an alarm or a warning of the drive.
    /// </summary>
    public class ActiveAlarmModel
    {
        public ActiveAlarmModel(IDeviceAlarm alarm)
        {
            IsAlarm = alarm.IsAlarm;
            Type = alarm.Type;
            Identifier = alarm.Identifier;
            Name = alarm.Name;
            Description = alarm.Help;
        }

        public bool IsAlarm { get; }

        public string Type { get; }

        public string Identifier { get; }

        public string Name { get; }

        public string Description { get; }
    }
}
