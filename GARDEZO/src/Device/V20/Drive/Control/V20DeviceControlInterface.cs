using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.NXBase.Drive.Control;

namespace GARDEZO.Device.V20.Drive.Control
{
    /// <summary>
    /// The V20 drive is controlled like the NX drives; like NXPDeviceControlInterface this adds
    /// nothing to the shared NX control interface and gives the V20 drive its own type.
    /// </summary>
    public class V20DeviceControlInterface : NXDeviceControlInterface
    {
        /// <summary>
        /// The state is polled every 2000 ms unless a different interval is passed in.
        /// </summary>
        public V20DeviceControlInterface(IVariableObject variableObject, IScControlPlaceObject scControlPlaceObject, ILogger logger,
            ITimer timer, ICurrentTask currentTask, short pollTimeMs = 2000)
            : base(variableObject, scControlPlaceObject, logger, timer, currentTask, pollTimeMs)
        {
        }
    }
}
