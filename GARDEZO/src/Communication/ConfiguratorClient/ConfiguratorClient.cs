/*
 * Finds devices on the local network by broadcasting a scan request through each usable interface,
 * collecting the scan responses, and acknowledging each newly seen device. The constructor opens
 * one UDP socket per usable interface and starts one listener task per socket that hooks
 * BroadcastDataReceived. It also starts a responder task that drains the _toBroadcast queue. Scan
 * stores the callback, clears the seen list and transmits the request. Responses are parsed by
 * FindData, deduplicated by MAC under _receiveLock and reported, and their acknowledgements are
 * queued. Dispose raises the stop flag, closes the sockets and then disposes the tasks.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Buffer;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Discovery;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Communication.ConfiguratorClient.Model;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient
{
    public class ConfiguratorClient : IDiscoveryProtocol
    {
        internal const string DefaultMulticastGroup = "239.6.53.80";
        internal const string DefaultBroadcastAddress = "255.255.255.255";
        internal const int DefaultPort = 65380;

        /// <summary>
        /// Holds one entry per interface whose socket was created; listener task i works on entry
        /// i.
        /// </summary>
        private readonly IList<UdpClientsWithInterface> _clientsWithInterfaces;
        /// <summary>
        /// MAC strings of devices already reported since the last Scan, read and written only under
        /// _receiveLock.
        /// </summary>
        private readonly List<string> _devicesFound = new List<string>();
        private readonly IList<ITask> _listeners = new List<ITask>();
        private readonly ICurrentTask _currentTask;
        private readonly ILogger _logger;
        private readonly string _multicastAddress;
        private readonly string _broadcastAddress;
        private readonly ushort _port;

        /// <summary>
        /// Makes the duplicate check, the add and the callback one step, so concurrent receives on
        /// several interfaces report a device once.
        /// </summary>
        private readonly object _receiveLock = new object();
        private readonly SyncBuffer<HeaderPacket> _toBroadcast = new SyncBuffer<HeaderPacket>(); 

        private DeviceFound _deviceFoundCallback;
        private readonly ITask _responder;
        /// <summary>
        /// Set by Dispose; it ends the responder loop and silences listener errors raised during
        /// shutdown.
        /// </summary>
        private bool _disposing;
        private CancellationToken _cancellationToken;

        public ConfiguratorClient(IList<INetworkInterface> networkInterfaces, IUdpClientFactory udpClientFactory,
            ITaskFactory taskFactory, ICurrentTask currentTask, 
            ILogger logger,
            string multicastAddress = DefaultMulticastGroup, string broadcastAddress = DefaultBroadcastAddress, ushort port = DefaultPort)
        {
            _logger = logger;
            _multicastAddress = multicastAddress;
            _broadcastAddress = broadcastAddress;
            _port = port;

            _clientsWithInterfaces = new List<UdpClientsWithInterface>();

            _cancellationToken = new CancellationToken();

            foreach (var interf in networkInterfaces)
            {
                try
                {
                    if (!interf.IsUsable) continue;

                    var clientsWithInterface = new UdpClientsWithInterface
                    {
                        UdpSocketReceiver = udpClientFactory.CreateUdpSocket(),
                        Interface = interf
                    };

                    // If socket creation throws, the interface is logged and left out, so indices
                    // here can differ from those of the input list.
                    _clientsWithInterfaces.Add(clientsWithInterface);
                }
                catch
                {
                    _logger.ErrorWithFormat("Failed to init scan client to {0}", interf.IpAddress);
                }
            }

            _currentTask = currentTask;

            //Start listeners
            for (var i = 0; i < _clientsWithInterfaces.Count; i++)
            {
                var listener = taskFactory.Create(string.Format("Broadcast answer listener for {0}", _clientsWithInterfaces[i].Interface.IpAddress));
                // The index is copied per iteration because a lambda in a for loop captures the
                // shared loop variable, and every listener could otherwise see the final count.
                var index = i;
                listener.Run(token => WorkWithBroadcast(index));
                _listeners.Add(listener);
            }
            
            //Initialize responder
            _responder = taskFactory.Create("Broadcast responder");
            // Polls the queue. A null from Next means it is empty, so the task waits with Delay(1)
            // and checks again; each header it takes is sent through every socket.
            _responder.Run(token =>
            {
                while (!_disposing && !token.IsCancellationRequested)
                {
                    var next = _toBroadcast.Next();
                    if (next == null)
                    {
                        currentTask.Delay(1);
                        continue;
                    }

                    SendResponse(next);
                }
            });

            //Wait to open all sockets
            _currentTask.Delay(100);
        }

        public void Scan(DeviceFound deviceFoundCallback)
        {
            // Replaces any earlier callback, so responses that arrive after this call go to the
            // new one.
            _deviceFoundCallback = deviceFoundCallback;
            lock (_receiveLock)
            {
                // Clearing the list lets devices found by an earlier scan be reported and
                // acknowledged again.
                _devicesFound.Clear();
            }

            // Scan for devices
            foreach (var clientsWithInterfaces in _clientsWithInterfaces)
            {
                // Builds the chain header, then request payload, then last trailer; the payload
                // carries this interface's own address and the client port.
                var trailer = new LastTrailerPacket();

                var payload = new NetworkResponseRequestPacket(trailer)
                {
                    IpAddress = new IpAddress(clientsWithInterfaces.Interface.IpAddress),
                    Port = _port
                };

                var header = new HeaderPacket(HeaderPacketOpCode.ScanRequestMessage, payload);
                // The checksum covers the whole serialized chain, so it is computed after every
                // field is set; changing a field later would leave it stale.
                trailer.CalculateLrc(header.AllData);

                try
                {
                    // A null handler means the listener task for this interface has not subscribed
                    // yet.
                    if (clientsWithInterfaces.UdpSocketReceiver.DataReceived == null)
                    {
                        _logger.ErrorWithFormat("{0} broadcast not sent to {0}. Socket not initialized!", clientsWithInterfaces.Interface.IpAddress);
                        continue;
                    }

                    // Sent to the broadcast address on the same port the sockets listen on; a
                    // failure on one interface is logged and the loop moves on.
                    clientsWithInterfaces.UdpSocketReceiver.Transmit(header.AllData, _broadcastAddress, _port);
                    _logger.DebugWithFormat("{0} broadcast sent to {1}", header.Code, clientsWithInterfaces.Interface.IpAddress);
                }
                catch (Exception e)
                {
                    _logger.Error(string.Format("{0} broadcast send problem occurred", header.Code), e);
                }
            }
        }

        public void Dispose()
        {
            _disposing = true;

            // Signals the token the field holds now, which is the one WorkWithBroadcast last
            // stored and passed to Listen.
            _cancellationToken.IsCancellationRequested = true;

            foreach (var clientsWithInterfaces in _clientsWithInterfaces)
            {
                try
                {
                    _logger.DebugWithFormat("Stopped listening ip {0}, port {1}", clientsWithInterfaces.Interface.IpAddress, _port);
                    // Sockets are closed before the tasks are disposed; a listener error raised as
                    // a result is dropped because _disposing is already set.
                    clientsWithInterfaces.UdpSocketReceiver.Dispose();
                }
                catch (Exception e)
                {
                    _logger.Error("Udp receiver problem occurred.", e);
                }
            }

            _responder.Dispose();

            foreach (var listener in _listeners)
            {
                listener.Dispose();
            }

            _deviceFoundCallback = null;
        }

        private void WorkWithBroadcast(int index)
        {
            var clientsWithInterface = _clientsWithInterfaces[index];
            
            try
            {
                _logger.DebugWithFormat("Started listening ip {0}, port {1}", clientsWithInterface.Interface.IpAddress, _port);

                var udpSocketReceiver = clientsWithInterface.UdpSocketReceiver;
                // The handler is attached before Listen is called, and its presence is what Scan
                // checks before transmitting on this socket.
                udpSocketReceiver.DataReceived += BroadcastDataReceived;
                _cancellationToken = new CancellationToken();
                clientsWithInterface.UdpSocketReceiver.Listen(_port, _cancellationToken, clientsWithInterface.Interface);
            }
            catch (Exception e)
            {
                if (_disposing) return;
                _logger.Error(string.Format("Udp listener problem occurred with {0}.", clientsWithInterface.Interface.IpAddress), e);
            }
        }

        private void BroadcastDataReceived(IUdpClient sender, byte[] data, string endPointIp = null)
        {
            // Parse packet
            var parsed = new HeaderPacket(data, 0, true);
            
            // Every other opcode is dropped here, including scan requests and acknowledgements
            // broadcast on this same port.
            if (parsed.Code != HeaderPacketOpCode.ScanResponseMessage) return;

            // Handle data
            PhysicalAddressPacket macAddressPacket;
            var device = FindData(parsed, out macAddressPacket);

            // The MAC string is the deduplication key, so responses without a physical-address
            // record are ignored.
            if (macAddressPacket == null || macAddressPacket.MacAddress == null || device.Mac == null) return;

            var trailer = new LastTrailerPacket();
                        
            // The acknowledgement echoes the device's MAC in a physical-address record. That
            // record is wrapped by a condition-code record with payload length 2 and ends in a
            // last trailer whose checksum is set next.
            var payload = new ConditionCodePacket(new PhysicalAddressPacket(trailer)
            {
                MacAddress = macAddressPacket.MacAddress
            }, 2);

            var header = new HeaderPacket(HeaderPacketOpCode.AcknowledgementMessage, payload);
            trailer.CalculateLrc(header.AllData);

            lock (_receiveLock)
            {
                // A device that answers on several interfaces, or more than once, is reported and
                // acknowledged only for its first response since the last Scan.
                if (_devicesFound.Contains(device.Mac))
                {
                    return;
                }

                _devicesFound.Add(device.Mac);
                _toBroadcast.Add(header);

                if (_deviceFoundCallback != null)
                {
                    // The callback runs while the lock is held, so other receives wait until it
                    // returns.
                    _deviceFoundCallback(device);
                }
            }
        }

        private void MulticastDataReceived(IUdpClient sender, byte[] data)
        {
        }

        /// <summary>
        /// Each acknowledgement goes to the broadcast address through every socket, not only the
        /// one that received the response; a failing socket is logged and skipped.
        /// </summary>
        private void SendResponse(HeaderPacket headerPacket)
        {
            // Respond configured device scan
            foreach (var clientsWithInterfaces in _clientsWithInterfaces)
            {
                try
                {
                    clientsWithInterfaces.UdpSocketReceiver.Transmit(headerPacket.AllData, _broadcastAddress, _port);
                    _logger.DebugWithFormat("{0} broadcast sent to {1}", headerPacket.Code,  clientsWithInterfaces.Interface.IpAddress);
                }
                catch (Exception e)
                {
                    _logger.Error(string.Format("{0} broadcast send problem occurred", headerPacket.Code), e);
                }
            }
        }

        /// <summary>
        /// Walks the trailer chain from header.Trailer until a null trailer, filling the device
        /// from the records it recognises. A later record of the same type overwrites an earlier
        /// one, and physicalAddressPacket ends as the last physical-address record.
        /// </summary>
        private DiscoveredDevice FindData(HeaderPacket header, out PhysicalAddressPacket physicalAddressPacket)
        {
            physicalAddressPacket = null;
            var device = new DiscoveredDevice();
            for (var recursive = header.Trailer; recursive != null; recursive = recursive.Trailer)
            {
                if (recursive is NetworkConfigurationPacket)
                {
                    device.Ip = ((NetworkConfigurationPacket)recursive).IpAddress.ToString();
                }
                else if (recursive is DriveSerialNumberPacket)
                {
                    
                }
                else if (recursive is PhysicalAddressPacket)
                {
                    physicalAddressPacket = (PhysicalAddressPacket)recursive;
                    string mac = String.Empty;
                    for (int i = 0; i < physicalAddressPacket.MacAddress.Length; i++)
                    {
                        // Each byte becomes two uppercase hex digits and a colon; for example,
                        // bytes 00 1A 2B give "00:1A:2B:" before the trailing colon is trimmed.
                        mac += String.Format("{0:X2}:", physicalAddressPacket.MacAddress[i]);
                    }
                    // An empty MAC array yields an empty string, not null, so the caller's null
                    // check on device.Mac still passes.
                    device.Mac = mac.TrimEnd(':');
                }
                else if(recursive is UserSpecificDataPacket)
                {
                    UserSpecificDataPacket userData = recursive as UserSpecificDataPacket;
                    device.Name = userData.UserSpecificData;
                }
            }
            return device;
        }
    }
}
