/*
 * Connects to a device through a CAN device that serves as the synchronous HMI protocol, so there
 * is no separate data link or asynchronous protocol. Reconnecting skips the base class's data-link
 * step and goes straight to protocol connect and device identification. The identifier and
 * disposal both work through the CAN device, because the base would otherwise reach for the null
 * data link.
 */
using System;
using GARDEZO.Communication.MonitorBus;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.IoC.DeviceConnector.Connection
{
    public class CanHmiConnection : HmiConnectionBase
    {
        private readonly CanDevice _canDevice;

        public CanHmiConnection(CanDevice canDevice, ICurrentTask currentTask, int connectingTimeout, int hmiMessageTimeout, ILogger logger)
            : base(null, null, canDevice, currentTask, connectingTimeout, hmiMessageTimeout, logger)
        {
            _canDevice = canDevice;
        }

        /// <summary>
        /// HmiConnectionBase.DoReConnect would call DataLink.Connect on a null data link, so only
        /// connect-and-identify runs here.
        /// </summary>
        protected override void DoReConnect(int timeout)
        {
            Logger.DebugWithFormat("Trying to connect {0}.", Identifier);
            ConnectAndIdentify(timeout);
        }

        /// <summary>
        /// In the base Dispose, both the async protocol and the data link are null and are skipped,
        /// so the CAN device must be disposed here.
        /// </summary>
        public override void Dispose()
        {
            _canDevice.Dispose();

            base.Dispose();
        }

        public override string Identifier
        {
            // The base Identifier reads DataLink.Name, which is null here, so the name is taken
            // from the CAN device instead.
            get
            {
                return String.Format("{0}({1})", ConnectionName, _canDevice.Name);
            }
        }

        protected override string ConnectionName
        {
            get
            {
                return "Monbus";
            }
        }
    }
}
