/*
 * Holds one piece of device information as a type and a string value, both set once in the
 * constructor and read-only to other code.
 */
using GARDEZO.Core.Device.Identification;

namespace GARDEZO.Device.Base.Identification
{
    public class DriveInfo : IDeviceInfo
    {
        public DriveInfo(DeviceInfoType type, string value)
        {
            Type = type;
            Value = value;
        }

        public DeviceInfoType Type { get; private set; }

        public string Value { get; private set; }
    }
}
