/*
 * Lets adapter code reach the drive connection behind a device object.
 */
using GARDEZO.Core.Drive;

namespace WLCP.Adapter.Device.GARDEZO.Core
{
    internal interface IDeviceWithConnection
    {
        IDrive Connection { get; }
    }
}
