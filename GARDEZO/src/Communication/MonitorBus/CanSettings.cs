/*
 * Holds a node id plus a bus rate in kbaud. A rate of 0 becomes 50, so new CanSettings(5).Name is
 * CAN(ID5:50kbps).
 */
namespace GARDEZO.Communication.MonitorBus
{
    public class CanSettings
    {
        public int DeviceId { get; private set; }

        public uint BaudRate { get; set; } // WARNING: NON-STANDARD DefaultBaudRate has to be stated in kbaud rates 

        public CanSettings(int deviceId, uint baudRate = 0)
        {
            DeviceId = deviceId;
            BaudRate = (uint)(baudRate != 0 ? (int)baudRate : 50);
        }

        public string Name
        {
            get
            {
                return string.Format("CAN(ID{0}:{1}kbps)", DeviceId, BaudRate);
            }
        }
    }
}
