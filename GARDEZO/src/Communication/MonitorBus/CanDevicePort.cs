/*
 * Immutable description of one adapter, creatable only inside this assembly. DriverId and Handle
 * are the keys CanAdapterProvider uses to find the shared driver and its nodes.
 */
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.Communication.MonitorBus
{
    public class CanDevicePort : ICanAdapter
    {
        internal CanDevicePort(string name, int boardType, int handle, int driverId)
        {
            Name = name;
            Handle = handle;
            BoardType = boardType;
            DriverId = driverId;
        }

        public string Name
        {
            get; private set;
        }

        public int DriverId
        {
            get; private set;
        }

        public int Handle
        {
            get; private set;
        }

        public int BoardType
        {
            get; private set;
        }
    }
}
