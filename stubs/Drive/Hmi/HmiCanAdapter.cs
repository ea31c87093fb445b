// Stand-in for a CAN adapter with an NXP drive on the bus (hardware we lack): message-level requests.
using System.Collections.Generic;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Communication.MonitorBus;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.HMI;

namespace Drive.Stub.Hmi
{
    /// <summary>
    /// A custom CAN adapter whose provider hands every request straight to the object model; the node
    /// answers on any CAN id and the bus is always up.
    /// </summary>
    public class HmiCanAdapter : ICustomCanAdapter, ICanAdapterProvider
    {
        private readonly HmiObjectModel _model;

        public HmiCanAdapter(HmiObjectModel model)
        {
            _model = model;
            Name = "StubCan";
        }

        public int DriverId { get; set; }

        public int Handle { get; set; }

        public int BoardType { get; set; }

        public string Name { get; set; }

        public ICanAdapterProviderHandle GetAdapterInterface(ILogger logger)
        {
            return this;
        }

        public void ChangeBaudRate(ICanAdapter port, int canNodeId, uint newBaudRate, ILogger logger)
        {
        }

        public ProtocolState GetState(ICanAdapter port, int canNodeId, ILogger logger)
        {
            return ProtocolState.Connected;
        }

        public void AddInstance(ICanAdapter port, int canNodeId, uint baudRate, ILogger logger)
        {
        }

        public void SendRead(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage,
            out IDeviceProtocolMessage inMessage, ILogger logger)
        {
            inMessage = Answer(outMessage, MessageType.READ);
        }

        public void SendWriteWithResponse(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage,
            out IDeviceProtocolMessage inMessage, ILogger logger)
        {
            inMessage = Answer(outMessage, MessageType.WRITE_WITH_ANSWER);
        }

        public void SendWrite(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage, ILogger logger)
        {
            _model.Answer(outMessage.Object, MessageType.WRITE, outMessage.Data);
        }

        public void DisposeInstance(ICanAdapter port, int canNodeId)
        {
        }

        public IList<int> GetActiveDevices(ICanAdapter port, int timeout, ILogger logger)
        {
            return new List<int> { 1 };
        }

        private IDeviceProtocolMessage Answer(IDeviceProtocolMessage request, MessageType type)
        {
            var reply = _model.Answer(request.Object, type, request.Data);
            return reply == null ? null : new DeviceProtocolMessage(request.Object, reply);
        }
    }
}
