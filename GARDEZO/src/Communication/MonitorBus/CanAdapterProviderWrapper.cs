/*
 * Exposes the static CanAdapterProvider through instance interfaces. Every member forwards its
 * arguments unchanged to the matching static method, so all wrapper instances share one driver
 * registry. CanDevice creates one of these when no provider is passed in.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Discovery;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.HMI;

namespace GARDEZO.Communication.MonitorBus
{
    public class CanAdapterProviderWrapper : ICanAdapterProvider, ICanAdapterProviderHandle, ICanDeviceProvider
    {
        #region ICanDeviceProvider Members

        /// <summary>
        /// Virtual, unlike the other members, so a subclass can override baud-rate handling; the
        /// rest always go straight to the static provider.
        /// </summary>
        public virtual void ChangeBaudRate(ICanAdapter port, int canNodeId, uint newBaudRate, ILogger logger)
        {
            CanAdapterProvider.ChangeBaudRate(port, canNodeId, newBaudRate, logger);
        }

        public ProtocolState GetState(ICanAdapter port, int canNodeId, ILogger logger)
        {
            return CanAdapterProvider.GetState(port, canNodeId, logger);
        }

        public void AddInstance(ICanAdapter port, int canNodeId, uint baudRate, ILogger logger)
        {
            CanAdapterProvider.AddInstance(port, canNodeId, baudRate, logger);
        }

        public void SendWriteWithResponse(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage,
                           out IDeviceProtocolMessage inMessage, ILogger logger)
        {
            CanAdapterProvider.SendWriteWithResponse(port, canNodeId, timeout, outMessage, out inMessage, logger);
        }
 
        public void SendRead(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage,
                           out IDeviceProtocolMessage inMessage, ILogger logger)
        {
            CanAdapterProvider.SendRead(port, canNodeId, timeout, outMessage, out inMessage, logger);
        }


        public void SendWrite(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage, ILogger logger)
        {
            CanAdapterProvider.SendWrite(port, canNodeId, timeout, outMessage, logger);
        }
        #endregion

        /// <summary>
        /// Unregisters the node; when it was the last one on its driver, the shared driver is
        /// disposed too.
        /// </summary>
        public void DisposeInstance(ICanAdapter port, int canNodeId)
        {
            CanAdapterProvider.DisposeInstance(port, canNodeId);
        }

        #region ICanDeviceProvider Members


        /// <summary>
        /// Needs no prior AddInstance, because it builds its own temporary driver rather than using
        /// the registry.
        /// </summary>
        public IList<int> GetActiveDevices(ICanAdapter port, int timeout, ILogger logger)
        {
            return CanAdapterProvider.GetActiveDevices(port, timeout, logger);
        }

        #endregion
    }
}
