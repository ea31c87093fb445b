/*
 * Passes every dependency unchanged to NXDeviceControlInterface. The only thing it fixes is a
 * default poll interval of 2000 ms.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.NXBase.Drive.Control;

namespace GARDEZO.Device.NXP.Drive.Control
{
    public class NXPDeviceControlInterface : NXDeviceControlInterface
    {
        public NXPDeviceControlInterface(IVariableObject variableObject, IScControlPlaceObject scControlPlaceObject, ILogger logger,
            ITimer timer, ICurrentTask currentTask, short pollTimeMs = 2000)
            : base(variableObject, scControlPlaceObject, logger, timer, currentTask, pollTimeMs)
        {
        }
    }
}
