/*
 * Finds drives on serial ports, Ethernet and CAN within one time budget and returns a list of
 * discovery results. Discover runs under a lock and resets a shared stopwatch. It then starts
 * serial protocol detectors and two Ethernet scan protocols, whose callbacks each start a
 * background task that connects to the device, reads its serial number and adds a result; CAN
 * drives are connected and read inline. Each connect timeout is the budget left on the stopwatch
 * at that moment. Discover then waits out the rest of the budget, clears _discoverActive so late
 * callbacks do nothing, disposes detectors, tasks and scan clients, and returns a copy of the
 * results.
 */
using GARDEZO.Communication.Serial;
using GARDEZO.Core.Common.Communication;
using GARDEZO.Core.Communication.Discovery;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Drive;
using GARDEZO.Core.Platform;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.IoC.DeviceConnector.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Variable;

namespace GARDEZO.IoC.DeviceConnector.Identification
{
    public class DeviceDiscovery : IDeviceDiscovery
    {
        /// <summary>
        /// Serial ports are opened at this rate for detection, and the same value is passed to the
        /// HMI over UDP connect.
        /// </summary>
        private const int InitialBaudrate = 9600;

        private readonly IPlatform _platform;
        private readonly DeviceConnector.Core.IDeviceFactory _deviceFactory;
        private readonly IDiscoveryProtocolFactory _ccDiscoveryFactory;
        private readonly IDiscoveryProtocolFactory _ddpDiscoveryFactory;
        private readonly ILoggerFactory _loggerFactory;
        private readonly ICanDeviceProvider _canWrapper;
        private readonly ILogger _logger;
        private readonly bool _debugLoggingEnabled;

        /// <summary>
        /// Set on each Discover call and read by the background connect tasks, which subtract the
        /// stopwatch time from it to get their own timeout.
        /// </summary>
        private int _discoveryTimeoutMs;

        /// <summary>
        /// Every callback checks this first and returns when it is false, so scan or detector
        /// events arriving outside a Discover call start no work.
        /// </summary>
        private bool _discoverActive;
        /// <summary>
        /// Held for the whole of Discover, so concurrent calls run one after another over the same
        /// fields.
        /// </summary>
        private readonly object _discoveryLock = new object();

        /// <summary>
        /// Holds the tasks started by the callbacks; Discover disposes all of them at the end of
        /// each call.
        /// </summary>
        private readonly List<ITask> _deviceConnectTasks = new List<ITask>();
        /// <summary>
        /// Written both by Discover and by background tasks, so every access takes a lock on the
        /// list itself.
        /// </summary>
        private readonly List<IDiscoveryResult> _discoveredDevices = new List<IDiscoveryResult>();

        /// <summary>
        /// Measures time since the start of the current Discover call; all timeout budgets are
        /// derived from it.
        /// </summary>
        private readonly Stopwatch _stopwatch = new Stopwatch();

        public DeviceDiscovery(IPlatform platform, DeviceConnector.Core.IDeviceFactory deviceFactory, IDiscoveryProtocolFactory CCDiscoveryFactory, IDiscoveryProtocolFactory DDPDiscoveryFactory, ILoggerFactory loggerFactory, ICanDeviceProvider wrapper, ILogger logger, bool debugLoggingEnabled)
        {
            _platform = platform;
            _deviceFactory = deviceFactory;
            _ccDiscoveryFactory = CCDiscoveryFactory;
            _ddpDiscoveryFactory = DDPDiscoveryFactory;
            _loggerFactory = loggerFactory;
            _canWrapper = wrapper;
            _logger = logger;
            _debugLoggingEnabled = debugLoggingEnabled;
        }

        /// <summary>
        /// Access point for device discovery using the specified media. (Ethernet, Serial, CAN) 
        /// </summary>
        /// <param name="medias">List of enabled media to execute discovery. </param>
        public IList<IDiscoveryResult> Discover(params MediaType[] medias)
        {
            // With a zero budget there is no final wait, and connect timeouts computed from it
            // come out zero or negative.
            return Discover(0, medias);
        }

        /// <summary>
        /// Access point for device discovery using the specified media. (Ethernet, Serial, CAN) 
        /// </summary>
        /// <param name="timeout">Discovery tiemout in ms.</param>
        /// <param name="medias">List of enabled media to execute discovery. </param>
        public IList<IDiscoveryResult> Discover(int timeout = 0, params MediaType[] medias)
        {
            lock (_discoveryLock)
            {
                _discoverActive = true;
                _stopwatch.Reset();
                _stopwatch.Start();

                _discoveryTimeoutMs = timeout;

                // Tasks and results from an earlier call are dropped before this one starts.
                _deviceConnectTasks.Clear();
                lock (_discoveredDevices)
                {
                    _discoveredDevices.Clear();
                }

                var serialDetectors = new List<ProtocolDetector>();
                // The order of media in the argument does not matter: the steps always run serial,
                // then Ethernet, then CAN.
                var supportedMedia = new List<MediaType>(medias);

                IDiscoveryProtocol configuratorClient = null;
                IDiscoveryProtocol ddp = null;

                var diff = 0;

                try
                {
                    // Serial
                    if (supportedMedia.Contains(MediaType.Serial))
                    {
                        // Every port name the system reports gets a detector at InitialBaudrate,
                        // with its own logger named after the port.
                        var ports = System.IO.Ports.SerialPort.GetPortNames();
                        foreach (var port in ports)
                        {
                            var settings = new SerialPortSettings(port, InitialBaudrate);
                            var serialPortLogger = _loggerFactory.Create(settings.Name, _debugLoggingEnabled);
                            var serialPort = new GARDEZO.Communication.Serial.SerialPort(settings, serialPortLogger);
                            serialDetectors.Add(new ProtocolDetector(serialPort, port, _logger));
                        }

                        foreach (var protocolDetector in serialDetectors)
                        {
                            try
                            {
                                // The handler is attached before listening starts, so a protocol
                                // seen right away is still reported.
                                protocolDetector.ProtocolDetected += protocolDetector_ProtocolDetected;
                                protocolDetector.StartListening();
                            }
                            catch (Exception ex)
                            {
                                // A port that throws UnauthorizedAccessException is recorded as a
                                // result with MediaInUse set and the port name as its connection
                                // string; other failures are only logged.
                                if (ex is UnauthorizedAccessException)
                                {
                                    lock (_discoveredDevices)
                                    {
                                        _discoveredDevices.Add(new DiscoveryResult { MediaInUse = true, MediaType = MediaType.Serial, ConnectionString = protocolDetector.Name });
                                    }
                                }
                                _logger.Error($"Listeing to port {protocolDetector.Name} failed.", ex);
                            }
                        }
                    }

                    // Ethernet
                    if (supportedMedia.Contains(MediaType.Ethernet))
                    {
                        var configclients = new List<UdpClientsWithInterface>();
                        var ddpclients = new List<UdpClientsWithInterface>();

                        // An interface is skipped when IsUsable is false, and a socket creation
                        // failure on one interface is logged without stopping the loop.
                        foreach (var networkInterface in _platform.NetworkInterfaces)
                        {
                            try
                            {
                                if (networkInterface.IsUsable)
                                {
                                    configclients.Add(new UdpClientsWithInterface
                                    {
                                        UdpSocketReceiver = _platform.Sockets.CreateUdpSocket(),
                                        Interface = networkInterface
                                    });
                                    ddpclients.Add(new UdpClientsWithInterface
                                    {
                                        UdpSocketReceiver = _platform.Sockets.CreateUdpSocket(),
                                        Interface = networkInterface
                                    });
                                }
                            }
                            catch
                            {
                                _logger.ErrorWithFormat("Failed to init scan client to {0}", networkInterface.IpAddress);
                            }
                        }

                        // Both protocols get the platform's interfaces, sockets and task services;
                        // their found callbacks do the connect work for each device they report.
                        configuratorClient = _ccDiscoveryFactory.Create(_platform.NetworkInterfaces, _platform.Sockets, _platform.Tasks, _platform.CurrentTask, _logger);
                        ddp = _ddpDiscoveryFactory.Create(_platform.NetworkInterfaces, _platform.Sockets, _platform.Tasks, _platform.CurrentTask, _logger);

                        // Each scan has its own try, so a failure of the first does not prevent
                        // the second.
                        try
                        {
                            configuratorClient.Scan(configuratorClient_DeviceFound);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("Failed to execute device discovery with ConfiguratioClient protocol.", ex);
                        }

                        try
                        {
                            ddp.Scan(DDPDeviceFound);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("Failed to execute device discovery with DDP protocol.", ex);
                        }
                    }

                    // CAN
                    if (supportedMedia.Contains(MediaType.CAN))
                    {
                        // Only the first adapter in the list is searched.
                        var canAdapters = _deviceFactory.GetAvailableCanAdapters();
                        if (canAdapters != null && canAdapters.Count > 0)
                        {
                            // The adapter gets what is left of the budget; for example, with
                            // timeout 3000 and 700 ms already spent, diff is 2300.
                            diff = timeout - (int)_stopwatch.ElapsedMilliseconds;
                            var drives = _canWrapper.GetActiveDevices(canAdapters[0], diff, _logger);
                            if (drives != null && drives.Count > 0)
                            {
                                var connectedDrives = new Dictionary<int, IDrive>();
                                for (int i = 0; i < drives.Count; i++)
                                {
                                    IDrive driveConnector = null;
                                    try
                                    {
                                        // Ids are connected in turn; a failed connect is logged,
                                        // its connector is disposed if one exists, and the
                                        // remaining ids are still tried.
                                        driveConnector = _deviceFactory.ConnectToDrive(canAdapters[0], drives[i], 50, null);
                                        // Dictionary.Add throws on a repeated id, and that throw
                                        // lands in the catch below.
                                        connectedDrives.Add(drives[i], driveConnector);
                                    }
                                    catch (Exception ex)
                                    {
                                        _logger.Error($"Connecting to {drives[i]} failed. {ex.Message}", ex);
                                        if (driveConnector != null)
                                        {
                                            _deviceFactory.Dispose(driveConnector);
                                        }
                                    }
                                }
                                // Reading the serial numbers also disposes every connection, so no
                                // CAN connector outlives this block.
                                var canDevices = CanDevicesFound(connectedDrives, _deviceFactory);
                                lock (_discoveredDevices)
                                {
                                    _discoveredDevices.AddRange(canDevices);
                                }
                            }
                        }
                    }

                    // Optional delay
                    diff = timeout - (int)_stopwatch.ElapsedMilliseconds;
                    // Waiting out the remaining budget gives the background Ethernet and serial
                    // tasks time to add results; for example, timeout 5000 with 1800 ms spent
                    // waits 3200 ms, and a spent budget waits nothing.
                    if (diff < 0)
                        diff = 0;
                    if (diff > 0)
                    {
                        _platform.CurrentTask.Delay(diff);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure outside the per-item catches is logged, and the results gathered
                    // so far are still returned.
                    _logger.Error("Device discovery failed.", ex);
                }
                finally
                {
                    // Cleared before cleanup, so callbacks that fire during disposal start no new
                    // tasks.
                    _discoverActive = false;

                    // Detectors are unsubscribed before disposal, so their events no longer reach
                    // this object.
                    foreach (var detector in serialDetectors)
                    {
                        detector.ProtocolDetected -= protocolDetector_ProtocolDetected;
                        detector.Dispose();
                    }

                    // Connect tasks are disposed whether or not they have finished; results they
                    // added before this point are in the returned list.
                    foreach (var task in _deviceConnectTasks)
                    {
                        task.Dispose();
                    }

                    configuratorClient?.Dispose();
                    ddp?.Dispose();
                    _stopwatch.Stop();
                }

                lock (_discoveredDevices)
                {
                    // The caller receives a copy taken under the list lock, separate from the
                    // shared list that the next call clears.
                    return new List<IDiscoveryResult>(_discoveredDevices);
                }
            }
        }

        /// <summary>
        /// Reads the serial number of each connected CAN drive and builds a result named after it,
        /// with the CAN id as connection string. The finally disposes the drive in every case,
        /// including after the continue on success; a read failure is logged and that drive gets no
        /// result.
        /// </summary>
        private IEnumerable<IDiscoveryResult> CanDevicesFound(Dictionary<int, IDrive> connectedDrives, DeviceConnector.Core.IDeviceFactory factory)
        {
            var canDevices = new List<IDiscoveryResult>();
            foreach (var drive in connectedDrives)
            {
                try
                {
                    string serial = drive.Value.DeviceInfo.GetInfo(DeviceInfoType.DriveSerialNumber);
                    canDevices.Add(new DiscoveryResult { MediaInUse = false, MediaType = MediaType.CAN, SerialNumber = serial, DeviceType = drive.Value.Connection.DeviceType, Name = serial, ConnectionString = drive.Key.ToString() });
                    continue;
                }
                catch (Exception ex)
                {
                    _logger.Error($"Reading serial number of CAN id {drive.Key.ToString()} failed. {ex.Message}", ex);
                }
                finally
                {
                    factory.Dispose(drive.Value);
                }
            }

            return canDevices;
        }

        /// <summary>
        /// Handles a device reported by the DDP scan: a background task named by the device IP
        /// connects with FC over TCP, reads a parameter value used as the serial number, and adds
        /// an Ethernet result typed VLT.
        /// </summary>
        private void DDPDeviceFound(DiscoveredDevice device)
        {
            if (!_discoverActive)
            {
                return;
            }

            _logger.DebugWithFormat("Ethernet device detected from {0}.", device.Ip);

            var deviceConnectTask = _platform.Tasks.Create(device.Ip);
            _deviceConnectTasks.Add(deviceConnectTask);
            deviceConnectTask.Run(
                (token) =>
                {
                    IDrive driveConnector = null;
                    try
                    {
                        // A budget that has already run out becomes negative here; the settings
                        // below take it as 0.
                        var timeout = _discoveryTimeoutMs - (int)_stopwatch.ElapsedMilliseconds;

                        try
                        {
                            _logger.DebugWithFormat("Connecting to drive from {0} with FC over TCP, with timeout of {1}.", device.Ip, timeout);
                            var settingsFcTcp = new DefaultProtocolSettings((uint)Math.Max(timeout, 0), 4000, 200, 5, 1, 10, 512, 512, 32);
                            driveConnector = _deviceFactory.ConnectToDrive(device.Ip, TransportLayer.FcOverTcp, 0, 0, 0, null, false, settingsFcTcp);
                        }
                        catch (Exception)
                        {
                            // If the connect fails while budget remains, the task goes on with no
                            // connector and still adds a result with a null serial number; with no
                            // budget left, the exception goes to the outer catch and no result is
                            // added.
                            timeout = _discoveryTimeoutMs - (int)_stopwatch.ElapsedMilliseconds;
                            if (timeout <= 0)
                                throw;
                        }

                        string serialNumber = null;
                        if (driveConnector != null)
                        {
                            var reference = driveConnector.ReferenceFactory.CreateFcReference(1551, 0, 0, 0);
                            var response = driveConnector.VariableService.GetVariableValue(reference, 9, null);
                            // The serial number is taken only when the read reports Ok; otherwise
                            // it stays null.
                            if (response.Ok)
                            {
                                serialNumber = response.Value.ValueAsString;
                            }
                        }

                        // Name and MAC come from the scan reply, not from the drive.
                        var result = new DiscoveryResult
                        {
                            Name = device.Name,
                            ConnectionString = device.Ip,
                            DataLinkIdentification = device.Mac,
                            SerialNumber = serialNumber,
                            MediaType = MediaType.Ethernet,
                            DeviceType = DeviceType.VLT
                        };

                        lock (_discoveredDevices)
                        {
                            _discoveredDevices.Add(result);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"Connecting to {device.Ip} failed. {ex.Message}", ex);
                    }
                    finally
                    {
                        // Dispose driveconnector if present
                        if (driveConnector != null)
                        {
                            _deviceFactory.Dispose(driveConnector);
                        }
                    }
                });
        }

        /// <summary>
        /// Handles a device reported by the configurator scan: a background task tries HMI over TCP
        /// with a third of the remaining budget, then HMI over UDP if TCP failed, then reads
        /// identity from the connected drive.
        /// </summary>
        private void configuratorClient_DeviceFound(DiscoveredDevice device)
        {
            if (!_discoverActive)
            {
                return;
            }

            _logger.DebugWithFormat("Ethernet device detected from {0}.", device.Ip);

            var deviceConnectTask = _platform.Tasks.Create(device.Ip);
            _deviceConnectTasks.Add(deviceConnectTask);
            deviceConnectTask.Run(
                (token) =>
                {
                    IDrive driveConnector = null;
                    try
                    {
                        var timeout = _discoveryTimeoutMs - (int)_stopwatch.ElapsedMilliseconds;

                        int tcpTimeout;
                        DefaultProtocolSettings settings;

                        try
                        {
                            // For example, with 6000 ms left TCP gets 2000 ms; integer division
                            // rounds down, and a negative value is clamped to zero below.
                            tcpTimeout = timeout / 3;
                            _logger.DebugWithFormat("Connecting to drive from {0} with TCP, with timeout of {1}.", device.Ip, tcpTimeout);
                            settings = new DefaultProtocolSettings((uint)Math.Max(tcpTimeout, 0), 4000, 200, 5, 1, 10, 512, 512, 32);
                            driveConnector = _deviceFactory.ConnectToDrive(device.Ip, TransportLayer.HmiOverTcp, 0, 0, 0, null, false, settings);
                        }
                        catch (Exception ex)
                        {
                            // TCP connection can fail to device (no response, but device can exist). If failed, try to connect with UDP from remaining time or same timeout
                            _logger.WarningWithFormat("Failed to connect to {0} using TCP {1}", device.Ip, ex);
                            // UDP gets the budget left after the TCP attempt, recomputed here;
                            // with none left, the exception is rethrown to the outer catch and
                            // logged.
                            timeout = _discoveryTimeoutMs - (int)_stopwatch.ElapsedMilliseconds;
                            if (timeout <= 0)
                                throw;
                        }

                        // Try with UDP if connection with TCP did fail
                        if (driveConnector == null)
                        {
                            _logger.DebugWithFormat("Connecting to drive from {0} with UDP, with timeout of {1}.", device.Ip, timeout);
                            settings = new DefaultProtocolSettings((uint)Math.Max(timeout, 0), 4000, 200, 5, 1, 10, 512, 512, 32);
                            driveConnector = _deviceFactory.ConnectToDrive(device.Ip, TransportLayer.HmiOverUdp, 0, 0, InitialBaudrate, null, false, settings);
                        }

                        // Any exception while reading device info goes to the outer catch, so that
                        // device adds no result.
                        var serialNumber = driveConnector.DeviceInfo.GetInfo(DeviceInfoType.DriveSerialNumber);

                        // V100 drives are named by their drive name; every other type is named by
                        // its serial number.
                        var result = new DiscoveryResult
                        {
                            Name = driveConnector.Connection.DeviceType == DeviceType.V100 ? driveConnector.DeviceInfo.GetInfo(DeviceInfoType.DriveName) : serialNumber,
                            SerialNumber = serialNumber,
                            ConnectionString = device.Ip,
                            MediaType = MediaType.Ethernet,
                            DataLinkIdentification = device.Mac,
                            DeviceType = driveConnector.Connection.DeviceType
                        };

                        lock (_discoveredDevices)
                        {
                            _discoveredDevices.Add(result);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"Connecting to {device.Ip} failed. {ex.Message}", ex);
                    }
                    finally
                    {
                        // Dispose driveconnector if present
                        if (driveConnector != null)
                        {
                            _deviceFactory.Dispose(driveConnector);
                        }
                    }
                });
        }

        /// <summary>
        /// Handles a serial port whose detector saw a frame header; only HMI starts a connect task,
        /// so M-Boot detections are ignored. The task connects over the detector's data link with
        /// the remaining budget, reads identity, adds a Serial result named the same way as the
        /// Ethernet ones, and disposes the connector.
        /// </summary>
        private void protocolDetector_ProtocolDetected(string sender, IDataLink dataLink, Protocol protocol)
        {
            if (!_discoverActive)
            {
                return;
            }

            if (protocol != Protocol.Hmi)
            {
                return;
            }

            _logger.DebugWithFormat("HMI Prototol detected from {0}.", sender);

            var deviceConnectTask = _platform.Tasks.Create(sender);

            deviceConnectTask.Run(
                (token) =>
                {
                    try
                    {
                        var timeout = _discoveryTimeoutMs - (int)_stopwatch.ElapsedMilliseconds;

                        _logger.DebugWithFormat("Connecting to drive from {0}, with timeout of {1}.", sender, timeout);

                        var settings = new DefaultProtocolSettings((uint)Math.Max(timeout, 0), 4000, 200, 5, 1, 10, 512, 512, 32);
                        // The link is the one the detector already opened, so no new port is
                        // opened here.
                        var driveConnector = _deviceFactory.ConnectToDrive(dataLink, TransportLayer.HmiOverSerial, settings);

                        var serialNumber = driveConnector.DeviceInfo.GetInfo(DeviceInfoType.DriveSerialNumber);

                        var result = new DiscoveryResult
                        {
                            Name = driveConnector.Connection.DeviceType == DeviceType.V100 ? driveConnector.DeviceInfo.GetInfo(DeviceInfoType.DriveName) : serialNumber,
                            SerialNumber = serialNumber,
                            ConnectionString = sender,
                            MediaType = MediaType.Serial,
                            DeviceType = driveConnector.Connection.DeviceType
                        };

                        lock (_discoveredDevices)
                        {
                            _discoveredDevices.Add(result);
                        }

                        _deviceFactory.Dispose(driveConnector);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"Connecting to {sender} failed.", ex);
                    }
                });

            // The task is recorded so that Discover disposes it at the end.
            _deviceConnectTasks.Add(deviceConnectTask);
        }
    }
}
