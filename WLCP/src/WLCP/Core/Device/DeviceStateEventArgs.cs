using System;

namespace WLCP.Core.Device
{
    /// <summary>
    /// Tells which part of the device state changed.
    /// </summary>
    public class DeviceStateEventArgs : EventArgs
    {
        public enum ChangeType
        {
            StatusState,
            ControlState,
            AlarmState,
            AlertState,
            Mode
        }

        public DeviceStateEventArgs(ChangeType type)
        {
            Type = type;
        }

        public ChangeType Type { get; }
    }
}
