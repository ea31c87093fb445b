/*
 * Runs UDP multicast device discovery. The constructor creates one socket per usable network
 * interface and starts one listener task per socket; each task attaches AnswerReceived and calls
 * Listen with a shared cancellation token. Scan clears the found list, stores the callback and
 * transmits a discovery request through every socket whose handler is attached. AnswerReceived
 * parses each reply, drops repeat IP addresses within the current scan and reports new devices
 * through the callback. Dispose raises the shared cancellation flag, disposes the sockets and then
 * the tasks, and clears the callback.
 */
namespace GARDEZO.Communication.DDP
{
    using GARDEZO.Communication.DDP.Frames;
    using GARDEZO.Core.Common.Logger;
    using GARDEZO.Core.Communication.Discovery;
    using GARDEZO.Core.Platform.NetworkInformation;
    using GARDEZO.Core.Platform.Sockets;
    using GARDEZO.Core.Platform.Threading.Tasks;
    using System;
    using System.Collections.Generic;

    public class DDP : IDiscoveryProtocol, IDisposable
    {
        /// <summary>
        /// Destination of every request Scan sends, together with _port.
        /// </summary>
        private const string DefaultMulticastGroup = "224.0.5.128";
        /// <summary>
        /// Used both as the Listen port of every socket and as the destination port of each
        /// request.
        /// </summary>
        private const int DefaultPort = 2362;

        /// <summary>
        /// Index-aligned with the listener tasks: listener i works on entry i. Entries are added
        /// only in the constructor, so the indices stay valid.
        /// </summary>
        private readonly IList<UdpClientsWithInterface> _clientsWithInterfaces;
        private readonly ILogger _logger;
        private readonly string _address;
        private readonly ushort _port;
        private readonly IList<ITask> _listeners = new List<ITask>();
        /// <summary>
        /// IPs reported in the current scan. It is locked because AnswerReceived runs on listener
        /// tasks while Scan clears the list.
        /// </summary>
        private readonly List<string> _devicesFound = new List<string>();
        private DeviceFound _deviceFoundCallback;
        private bool _disposing;
        /// <summary>
        /// One object shared by every Listen call; Dispose sets IsCancellationRequested on it.
        /// </summary>
        private CancellationToken _cancellationToken;

        public DDP(IList<INetworkInterface> networkInterfaces,
            IUdpClientFactory udpClientFactory,
            ITaskFactory taskFactory,
            ICurrentTask currentTask,
            ILogger logger,
            string address = DefaultMulticastGroup,
            ushort port = DefaultPort)
        {
            _logger = logger;
            _address = address;
            _port = port;
            _clientsWithInterfaces = new List<UdpClientsWithInterface>();
            _cancellationToken = new CancellationToken();
            foreach (var networkInterface in networkInterfaces)
            {
                // If the IsUsable check or socket creation throws, that interface is logged and
                // skipped, and the other interfaces still get sockets.
                try
                {
                    if (networkInterface.IsUsable)
                    {
                        _clientsWithInterfaces.Add(new UdpClientsWithInterface
                        {
                            UdpSocketReceiver = udpClientFactory.CreateUdpSocket(),
                            Interface = networkInterface,
                        });
                    }
                }
                catch
                {
                    _logger.ErrorWithFormat("Failed to init scan client to {0}", networkInterface.IpAddress);
                }
            }

            for (int i = 0; i < _clientsWithInterfaces.Count; i++)
            {
                ITask listener = taskFactory.Create(string.Format("Socket listener for {0}", _clientsWithInterfaces[i].Interface.IpAddress));
                // A per-iteration copy, so each closure captures its own index; capturing i itself
                // would let a late-running listener see the advanced loop value, up to Count.
                int iInner = i;
                listener.Run((c) =>
                {
                    WorkWithUdp(iInner);
                });
                _listeners.Add(listener);
            }

            // Listeners attach AnswerReceived inside their tasks, and Scan skips any socket whose
            // DataReceived is still null, so this short pause after starting them gives them time
            // to attach.
            currentTask.Delay(100);
        }

        public void Scan(DeviceFound deviceFoundCallback)
        {
            lock (_devicesFound)
            {
                // Clearing starts a new scan, so a device already seen in an earlier scan is
                // reported again.
                _devicesFound.Clear();
            }
            // Replaces any earlier callback, so replies still arriving from a previous scan go to
            // this one.
            _deviceFoundCallback = deviceFoundCallback;
            var requestFrame = new DdpDiscoveryRequest();
            // Fixed GUID bytes replace the random GUID that the frame constructor sets, so every
            // scan request carries the same GUID.
            var guidBytes = new byte[] { 0x89, 0x6, 0x12, 0xE9, 0xB1, 0x1D, 0x4E, 0x23, 0xBC, 0xC1, 0x43, 0x9A, 0xEC, 0xF3, 0x35, 0xA8 };
            requestFrame.Guid = new Guid(guidBytes);
            foreach (var clientsWithInterface in _clientsWithInterfaces)
            {
                try
                {
                    // DataReceived stays null until the listener task has run WorkWithUdp and
                    // attached AnswerReceived; such a socket is skipped in this scan only.
                    if (clientsWithInterface.UdpSocketReceiver.DataReceived == null)
                    {
                        _logger.ErrorWithFormat("DDP scan multicast not sent to {0}. Socket not initialized!", clientsWithInterface.Interface.IpAddress);
                        continue;
                    }
                    // Sends the whole request buffer. A failure on one interface is logged and
                    // does not stop the sends on the others.
                    clientsWithInterface.UdpSocketReceiver.Transmit(requestFrame.GetAsBytes, _address, _port);
                    _logger.DebugWithFormat("DDP scan multicast sent to {0}", clientsWithInterface.Interface.IpAddress);
                }
                catch (Exception e)
                {
                    _logger.Error("Multicast send problem occurred", e);
                }
            }
        }

        public void Dispose()
        {
            // Set first, so exceptions that Listen throws while the sockets close are not logged
            // as errors in WorkWithUdp.
            _disposing = true;
            _cancellationToken.IsCancellationRequested = true;

            foreach (var udpClientsWithInterface in _clientsWithInterfaces)
            {
                // Each socket is disposed in its own try, so one failing disposal does not leave
                // the rest open.
                try
                {
                    _logger.DebugWithFormat("Stopped listening ip {0}, port {1}", udpClientsWithInterface.Interface.IpAddress, _port);
                    udpClientsWithInterface.UdpSocketReceiver.Dispose();
                }
                catch (Exception ex)
                {
                    _logger.Error("Udp receiver dispose problem occurred.", ex);
                }
            }

            // Tasks are disposed after their sockets.
            foreach (var listener in _listeners)
            {
                listener.Dispose();
            }

            // AnswerReceived checks this for null, so replies handled after this point find no
            // callback to call.
            _deviceFoundCallback = null;
        }

        /// <summary>
        /// Runs on listener task index; exceptions, including those raised by cancellation or
        /// disposal, end the task and are logged only when not disposing.
        /// </summary>
        private void WorkWithUdp(int index)
        {
            try
            {
                var udpClientsWithInterface = _clientsWithInterfaces[index];
                _logger.DebugWithFormat("Started listening ip {0}, port {1}", udpClientsWithInterface.Interface.IpAddress, _port);
                var udpClientReceiver = udpClientsWithInterface.UdpSocketReceiver;
                // Attaching the handler here is what makes DataReceived non-null for Scan's check,
                // and it happens before Listen starts delivering data.
                udpClientReceiver.DataReceived += AnswerReceived;
                udpClientsWithInterface.UdpSocketReceiver.Listen(_port, _cancellationToken, udpClientsWithInterface.Interface);
            }
            catch (Exception ex)
            {
                if (!_disposing)
                {
                    _logger.ErrorWithFormat("Udp receiver problem occurred. {0}", ex.ToString());
                }
            }
        }

        private void AnswerReceived(IUdpClient sender, byte[] data, string endPointIp = null)
        {
            var newDiscoveredDevice = new DiscoveredDevice();
            try
            {
                // A wrong frame identifier or truncated fields throw here; the reply is logged and
                // dropped before it touches the found list.
                var ddpResponse = new DdpDiscoveryResponse(data);
                newDiscoveredDevice.Ip = ddpResponse.IpAddress;
                newDiscoveredDevice.Name = ddpResponse.DeviceName;
                newDiscoveredDevice.Mac = ddpResponse.MacAddress;
            }
            catch (Exception ex)
            {
                _logger.Error("DDP response parse problem occurred.", ex);
                return;
            }
            lock (_devicesFound)
            {
                // Repeats are judged by IP string alone, so a second reply from the same address,
                // e.g. arriving on another interface, is ignored until the next Scan.
                if (_devicesFound.Contains(newDiscoveredDevice.Ip)) return;
                _devicesFound.Add(newDiscoveredDevice.Ip);
            }
            // The callback runs on the listener task, outside the lock.
            if (_deviceFoundCallback != null)
            {
                _deviceFoundCallback(newDiscoveredDevice);
            }
        }
    }
}
