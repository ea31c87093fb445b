/*
 * Implements IBusDeviceSelector with a single settable DeviceId that has no validation.
 */
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.Communication.DDCP
{
    public class BusDeviceSelector : IBusDeviceSelector
    {
        public int DeviceId { get; set; }
    }
}
