/*
 * Builds fully wired drive objects from a transport choice: TCP, UDP virtual serial, serial, CAN,
 * or a data link the caller supplies. Each path opens the link, layers a protocol stack on it,
 * handshakes, and then composes device-specific services around the connection. The public
 * ConnectToDrive overloads default their arguments and route to one of three builders: ConnectToD
 * for FC/DDCP drives, ConnectToS for SLoad, or CreateHmiConnection followed by ConnectToV, which
 * picks V100, V20 or NXP/NXS services from the connection's DeviceType. Every created drive is
 * recorded in per-device dictionaries of connections, disposables and, for V100 with a cache path,
 * a permanent cache, each under its own lock. Dispose(device) or Dispose() later releases or saves
 * those objects. Discovery is delegated to a lazily created DeviceDiscovery that is also handed
 * this factory.
 */
#region Imports

using System;
using System.Collections.Generic;
using GARDEZO.Communication.DDP;
using GARDEZO.Communication.HMIProtocol;
using static GARDEZO.Communication.HMIProtocol.Hmi;
using GARDEZO.Communication.MonitorBus;
using GARDEZO.Safety;
using GARDEZO.Communication.SLoad;
using GARDEZO.Communication.SLoad.Utils;
using GARDEZO.Communication.Serial;
using GARDEZO.Communication.TcpIp;
using GARDEZO.Communication.VSP;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Communication;
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Info;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Communication.Discovery;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Device;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Drive;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Platform;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.IoC.DeviceConnector.Connection;
using GARDEZO.IoC.DeviceConnector.Core;
using GARDEZO.IoC.DeviceConnector.Identification;
using GARDEZO.IoC.DeviceConnector.Mock;
using GARDEZO.IoC.DeviceConnector.Util;
using GARDEZO.Platform;
using System.Threading;
using GARDEZO.Communication.FC;
using GARDEZO.Communication.DDCP;
using GARDEZO.Communication.DDCP.Language;
using GARDEZO.Communication.DDCP.Transport;
using GARDEZO.Communication.FC.FileSystem;
using GARDEZO.Communication.FC.Parameter;
using GARDEZO.Device.Base.Reference;
using GARDEZO.Device.Base.Transport;
using GARDEZO.Device.Base.Variable;
using GARDEZO.Device.NXBase.Drive.Application;
using GARDEZO.Device.NXBase.Drive.Data;
using GARDEZO.Device.NXBase.Drive.Fault;
using GARDEZO.Device.NXBase.Drive.Identification;
using GARDEZO.Device.NXBase.Transport;
using GARDEZO.Device.NXBase.Transport.Vfs;
using GARDEZO.Device.NXBase.Variable;
using GARDEZO.Device.NXBase.Variable.Formatting;
using GARDEZO.Device.NXP;
using GARDEZO.Device.NXP.Datalogger;
using GARDEZO.Device.NXP.Datalogger.Transport;
using GARDEZO.Device.NXP.Drive.Control;
using GARDEZO.Device.V100;
using GARDEZO.Device.V100.Datalogger;
using GARDEZO.Device.V100.DataTable;
using GARDEZO.Device.V100.Drive;
using GARDEZO.Device.V100.Drive.Control;
using GARDEZO.Device.V100.Drive.Data;
using GARDEZO.Device.V100.Drive.Fault;
using GARDEZO.Device.V100.Drive.Identification;
using GARDEZO.Device.V100.FileSystem;
using GARDEZO.Device.V100.Transport;
using GARDEZO.Device.V100.Variable;
using GARDEZO.Device.V100.Variable.Formatting;
using GARDEZO.Communication.SLoad.Transport;
using GARDEZO.DataTable;
using GARDEZO.Platform.dotNet.SerializableCache;
using System.IO;
using GARDEZO.Device.NXBase.Drive.MonitoringService;
using GARDEZO.Device.NXBase.Drive.Firmware;
using GARDEZO.Device.V20.Drive;
using GARDEZO.Device.V20.Drive.Control;
using GARDEZO.Device.VLT.Common.Drive;
using GARDEZO.Device.VLT.Common.Drive.Identification;
using GARDEZO.Device.VLT.DDCP.Drive.Control;
using GARDEZO.Device.VLT.DDCP.Drive.Data;
using GARDEZO.Device.VLT.DDCP.Drive.Fault;
using GARDEZO.Device.VLT.DDCP.Drive.Identification;
using GARDEZO.Device.VLT.DDCP.Drive.Wizard;
using GARDEZO.Device.VLT.DDCP.Variable;
using GARDEZO.Device.VLT.FC.Drive.Control;
using GARDEZO.Device.VLT.FC.Drive.Data;
using GARDEZO.Device.VLT.FC.Drive.FileSystem;
using GARDEZO.Device.VLT.FC.Drive.Fault;
using GARDEZO.Device.VLT.FC.Variable;


#endregion

namespace GARDEZO.IoC.DeviceConnector
{
    /// <summary>
    /// The factory owns what it builds. Callers get an IDrive, while the factory keeps the
    /// connections, timers and caches behind it so that Dispose(IDevice) or Dispose() can release
    /// them. IDeviceDiscovery is implemented by forwarding to an inner DeviceDiscovery.
    /// </summary>
    public class DeviceFactory : IDeviceFactory, IDisposable, IDeviceDiscovery
    {
        #region Fields

        private readonly ILoggerFactory _loggerFactory;
        private readonly IUserInfoProvider _userInfoProvider;
        /// <summary>
        /// Created once in the constructor and handed to the variable, data table and protocol
        /// services of every drive this factory builds, so all drives share it.
        /// </summary>
        private readonly RuntimeDataCacheFactory _cacheFactory;
        private readonly IPlatform _platform;
        /// <summary>
        /// Both discovery protocol factories are created in the constructor and passed to
        /// DeviceDiscovery when the first Discover call creates it.
        /// </summary>
        private readonly IDiscoveryProtocolFactory _cpProtocolFactory;
        private readonly IDiscoveryProtocolFactory _ddpProtocolFactory;
        private readonly string _hmiServerPath;

        /// <summary>
        /// Message timeout for CanDevice on the custom-adapter path and the default of
        /// GetCanDevice; the other paths take protocolSettings.MessageTimeout instead.
        /// </summary>
        private const int MessageTimeoutInMs = 4000;
        /// <summary>
        /// Used to create a SerialConnection for searching. 9600bps is the default baudrate any drive uses.
        /// </summary>
        internal const int InitialBaudRate = 9600;
        /// <summary>
        /// How long to wait in discovery before giving up.
        /// </summary>
        private const int DiscoveryTimeout = 10000;
        /// <summary>
        /// Used by CreateHmiConnection for HmiOverTcp whenever portIn is 0.
        /// </summary>
        private const int HmiTcpDefaultPort = 65381;
        /// <summary>
        /// ConnectToD uses DdcpTcpDefaultPort for DdcpOverTcp and FcTcpDefaultPort for any other
        /// layer, but only when no port is given and no custom link is supplied.
        /// </summary>
        private const int FcTcpDefaultPort = 4000;
        private const int DdcpTcpDefaultPort = 5001;

        /// <summary>
        /// Per device, the connection objects disposed when the device is released; SLoad drives
        /// list both their SLoad connection and their HMI connection here.
        /// </summary>
        private readonly Dictionary<IDevice, IList<IDisposable>> _connections = new Dictionary<IDevice, IList<IDisposable>>();
        /// <summary>
        /// Filled only for V100 drives when PermanentCachePath is set. On release these caches are
        /// saved through SaveChanges rather than disposed.
        /// </summary>
        private readonly Dictionary<IDevice, IPermanentCache> _caches = new Dictionary<IDevice, IPermanentCache>();
        /// <summary>
        /// Per device, the list handed to DeviceTimerFactory, plus any service added to it, such as
        /// the NX safety service; everything in it is disposed with the device.
        /// </summary>
        private readonly Dictionary<IDevice, IList<IDisposable>> _disposables = new Dictionary<IDevice, IList<IDisposable>>();

        /// <summary>
        /// One lock per dictionary. No method here holds two of them at once; each is released
        /// before the next is taken, so no lock order has to be kept.
        /// </summary>
        private readonly object _connectionsLock = new object();
        private readonly object _cachesLock = new object();
        private readonly object _disposablesLock = new object();
        /// <summary>
        /// Null until the first Discover call, which creates it; later calls reuse it.
        /// </summary>
        private IDeviceDiscovery _deviceDiscovery;

        #endregion

        #region Initialize

        /// <summary>
        /// A null platform is replaced by a new Platform.Platform. loggerFactory and
        /// userInfoProvider are dereferenced right away to build the runtime cache logger, so both
        /// must be non-null.
        /// </summary>
        public DeviceFactory(ILoggerFactory loggerFactory, IUserInfoProvider userInfoProvider, IPlatform platform = null, string hmiServerPath = null)
        {
            _hmiServerPath = hmiServerPath;
            if (platform == null) platform = new Platform.Platform();
            _loggerFactory = loggerFactory;
            _userInfoProvider = userInfoProvider;
            _platform = platform;
            // CacheDebugLoggingEnabled is read once here, when the cache logger is created for the
            // whole factory.
            _cacheFactory = new RuntimeDataCacheFactory(_loggerFactory.Create("RuntimeCache", _userInfoProvider.CacheDebugLoggingEnabled));
            _cpProtocolFactory = new Communication.ConfiguratorClient.ConfigurationClientFactory();
            _ddpProtocolFactory = new Communication.DDP.DDPFactory();
        }

        #endregion

        #region Connect

        /// <summary>
        /// Delegates with a null address, zero ports and ping true. A non-null datalink takes the
        /// custom-link branch of the main overload; a null one is routed by transportLayer with no
        /// address.
        /// </summary>
        public IDrive ConnectToDrive(IDataLink datalink, TransportLayer transportLayer, IProtocolSettings protocolSettings = null)
        {
            return ConnectToDrive(null, transportLayer, 0, 0, 0, datalink, true, protocolSettings);
        }

        /// <summary>
        /// Convenience method that connects to a drive using a Tcp/Ip or virtual serial port(Hmi over Udp) connection.
        /// If ipAddress is null, we connect using virtual serial port.
        /// </summary>
        /// <param name="ipAddress"> If null, we connect using a virtual serial port.</param>
        /// <param name="layer">Can be HmiOverTcp or HmiOverUdp</param>
        /// <param name="portIn">Port to receive messages on</param>
        /// <param name="portOut">Port to send messages on</param>
        /// <param name="baudRate">Baudrate for the virtual port. Can be left blank if the PC can handle an infinite baudrate (most USB powered devices)</param>
        /// <param name="dataLink">Allows to specify a customDataLink to be used. It may be of type IDataLink or ISerialDataLink.</param>
        /// <param name="ping">True if data link should do automatic pinging to supervise the connection. If false, it will still be instantiated and can be pinged manually.</param>
        /// <param name="protocolSettings">Settings for the protocol layer.</param>
        /// <returns>Returns interface to the drive.</returns>
        public IDrive ConnectToDrive(string ipAddress, TransportLayer layer = TransportLayer.HmiOverTcp,
            int portIn = 0, int portOut = 0, int baudRate = 0, IDataLink dataLink = null, bool ping = true, IProtocolSettings protocolSettings = null)
        {
            // Defaulting here lets every helper below read timeouts and sizes from
            // protocolSettings without null checks.
            if (protocolSettings == null) protocolSettings = new DefaultProtocolSettings();
            // With a caller link nothing is opened from ipAddress or baudRate. FC/DDCP layers go
            // to ConnectToD, SLoad to ConnectToS, and every other layer to CreateHmiConnection,
            // which swaps the link in after its own switch.
            if (dataLink != null)
            {
                if (layer == TransportLayer.DdcpOverTcp || layer == TransportLayer.FcOverTcp || layer == TransportLayer.FcOverSerial)
                {
                    // ConnectToD receives ipAddress and portIn here, but with a custom link it
                    // reads neither of them.
                    return ConnectToD(ipAddress, portIn, layer, protocolSettings, ping, dataLink);
                }
                else if (layer == TransportLayer.SLoadOverSerial)
                {
                    // The SLoad path gets no port name and baud rate 0, because the supplied link
                    // replaces the serial port it would otherwise open.
                    return ConnectToS(layer, null, protocolSettings, 0, dataLink);
                }

                // The ping flag is not forwarded on this path: CreateHmiConnection receives a null
                // ping, and the HMI layer runs over dataLink.
                var hmiConnection = CreateHmiConnection(layer, null, protocolSettings, 0, 0, 0, null, null, dataLink);
                return ConnectToV(hmiConnection);
            }

            // The platform ping is attached only when ping is true. It goes to the HMI data links
            // below, while ConnectToD gets the bool and decides for itself.
            IPing pingAction = ping ? _platform.Ping : null;
            switch (layer)
            {
                case TransportLayer.FcOverTcp:
                case TransportLayer.DdcpOverTcp:
                    // portIn is the TCP port here; 0 lets ConnectToD choose 4000 for FC or 5001
                    // for DDCP.
                    return ConnectToD(ipAddress, portIn, layer, protocolSettings, ping);
                case TransportLayer.HmiOverTcp:
                case TransportLayer.HmiOverUdp:
                    var hmiConnection = CreateHmiConnection(layer, ipAddress, protocolSettings, portIn, portOut, baudRate, null, pingAction);
                    return ConnectToV(hmiConnection);
                case TransportLayer.SLoadOverSerial:
                    // On this overload ipAddress is used as the COM port name for SLoad.
                    return ConnectToS(layer, ipAddress, protocolSettings, baudRate);
                // Serial-only layers such as HmiOverSerial, FcOverSerial and Serial are not
                // accepted here without a data link; the comPort overload handles them.
                default: throw new ArgumentException("layer");
            }
        }



        /// <summary>
        /// Connects to a serial port(virtual or local).
        /// </summary>
        /// <param name="comPort">Com port to connect to.</param>
        /// <param name="baudRate">Baudrate to connect with.</param>
        /// <param name="layer">Can be HmiOverSerial. FcOverSerial or SLoadOverSerial</param>
        /// <param name="protocolSettings">Settings for the protocol layer.</param>
        /// <returns></returns>
        public IDrive ConnectToDrive(string comPort, int baudRate, TransportLayer layer = TransportLayer.HmiOverSerial, IProtocolSettings protocolSettings = null)
        {
            if (protocolSettings == null) protocolSettings = new DefaultProtocolSettings();
            switch (layer)
            {
                case TransportLayer.FcOverSerial:
                    // FC over serial builds its own SerialPort and hands it to ConnectToD as the
                    // custom link, so ConnectToD leaves its address and port arguments (comPort,
                    // baudRate) unused.
                    var settings = new SerialPortSettings(comPort, baudRate);
                    var logger = GetDatalinkLogger(settings.Name);
                    var port = new GARDEZO.Communication.Serial.SerialPort(settings, logger);
                    return ConnectToD(comPort, baudRate, layer, protocolSettings, true, port);
                case TransportLayer.HmiOverSerial:
                    // The HMI handshake runs inside CreateHmiConnection, which disposes the
                    // connection and throws if the handshake fails.
                    var hmiConnection = CreateHmiConnection(layer, comPort, protocolSettings, 0, 0, baudRate);
                    return ConnectToV(hmiConnection);
                case TransportLayer.SLoadOverSerial:
                    return ConnectToS(TransportLayer.SLoadOverSerial, comPort, protocolSettings, baudRate, null);
                // Serial yields a MockDrive over a plain SerialConnection. No face services are
                // built, and only the connection is registered.
                case TransportLayer.Serial:
                    var settings2 = new SerialPortSettings(comPort, baudRate);
                    var logger2 = GetDatalinkLogger(settings2.Name);
                    var port2 = new GARDEZO.Communication.Serial.SerialPort(settings2, logger2);
                    SerialConnection connection;
                    connection = new SerialConnection(port2, (int)protocolSettings.ConnectingTimeout, logger2);
                    try
                    {
                        // A failed open disposes the connection before rethrowing, so the port is
                        // released and nothing has been registered yet.
                        connection.ReConnect((int)protocolSettings.ConnectingTimeout);
                    }
                    catch
                    {
                        connection.Dispose();
                        throw;
                    }
                    var drv = new MockDrive(connection, logger2);

                    lock (_connectionsLock)
                    {
                        // The MockDrive is the key, so Dispose(drive) later disposes the
                        // SerialConnection; there is no _disposables entry for this drive.
                        _connections.Add(drv, new List<IDisposable> { connection });
                    }
                    return drv;
                default:
                    throw new ArgumentOutOfRangeException("layer", layer, null);
            }
        }

        /// <summary>
        /// Connects to an ecapsulated adapter.
        /// </summary>
        /// <param name="port"> The physical adapeter to use.</param>
        /// <param name="deviceCanId">Can id of the target device. Example 126</param>
        /// <param name="baudRate">The baudrate used on the can bus. Example 125000</param>
        /// <param name="protocolSettings">Settings for the protocol layer. Example 200,5</param>
        /// <returns></returns>
        public IDrive ConnectToDrive(ICanAdapter port, int deviceCanId, int baudRate = 0, IProtocolSettings protocolSettings = null)
        {
            if (protocolSettings == null) protocolSettings = new DefaultProtocolSettings();
            // deviceCanId and baudRate (cast to uint, default 0) go into CanSettings, whose Name
            // also labels the loggers created below.
            var canSettings = new CanSettings(deviceCanId, (uint)baudRate);
            CanDevice canDevice = null;
            CanHmiConnection connection = null;
            // Adapters implementing ICustomCanAdapter supply their own adapter provider to
            // CanDevice; every other adapter goes through GetCanDevice as a CanDevicePort.
            var customPort = port as ICustomCanAdapter;


            if (customPort != null)
            {
                /// Get a logger for our generic dolly adpater
                var dataLinkLogger = GetDatalinkLogger(canSettings.Name);
                /// Start the device, to get the adpater provider interface 
                var adapterProvider = customPort.GetAdapterInterface(dataLinkLogger) as ICanAdapterProvider;
                /// Create logger for our actual adapter
                var monbusLogger = GetMonitorbusLogger(canSettings.Name);
                /// Create our CanDevice and start it
                canDevice = new CanDevice(customPort, canSettings, MessageTimeoutInMs, monbusLogger, adapterProvider);
                /// Create the real CanHmiConnection based on our live connection
                connection = new CanHmiConnection(canDevice, _platform.CurrentTask, (int)protocolSettings.ConnectingTimeout, (int)protocolSettings.MessageTimeout,  GetDatalinkLogger(canDevice.Name));
            }
            else
            {
                // The settings message timeout overrides GetCanDevice's default, and the monitor
                // bus logger is named after the CAN settings.
                canDevice = GetCanDevice((port as CanDevicePort), canSettings, GetMonitorbusLogger(canSettings.Name),
                    protocolSettings.MessageTimeout);
                connection = new CanHmiConnection(canDevice, _platform.CurrentTask, (int)protocolSettings.ConnectingTimeout, (int)protocolSettings.MessageTimeout, GetDatalinkLogger(canDevice.Name));
            }

            try
            {
                // The HMI handshake over CAN runs here, before ConnectToV reads the connection's
                // device type to choose the drive services.
                connection.ReConnect((int)protocolSettings.ConnectingTimeout);
            }
            catch (Exception ex)
            {
                // On failure the connection is disposed before the exception leaves, and nothing
                // is registered in the dictionaries.
                connection.Dispose();
                throw ex;
            }
            
            return ConnectToV(connection);

        }

        /// <summary>
        /// The monitor bus logger gets a null link name, so GetProtocolLogger names it just Monbus.
        /// </summary>
        public IList<ICanAdapter> GetAvailableCanAdapters()
        {
            /// Let the canapter manager do its magic and get the adapter interfaces
            return CanAdapterProvider.GetAvailableAdapters(GetMonitorbusLogger(null));
        }

        #endregion


        #region ResetSerialDevice

        /// <summary>
        /// Opens a short-lived HMI serial connection at InitialBaudRate, asks the device to reset
        /// through InitObject, and returns that result. When dataLink is given, it replaces the
        /// port built from comPort. A failed handshake throws from CreateHmiConnection, since
        /// throwOnError keeps its default of true.
        /// </summary>
        public bool ResetSerialDevice(string comPort, IDataLink dataLink = null)
        {
            var timeout = new DefaultProtocolSettings();
            // A dedicated RESET logger with the protocol debug flag is shared by the HMI stack and
            // InitObject.
            var loggerObject = _loggerFactory.Create("RESET", _userInfoProvider.ProtocolDebugLoggingEnabled);
            var connection = CreateHmiConnection(TransportLayer.HmiOverSerial, comPort, timeout, 0,
                0, InitialBaudRate, loggerObject, null, dataLink);

            // The connection is disposed even if ResetDevice throws.
            bool result;
            try
            {
                // No drive is built or registered, so this method leaves nothing in the factory's
                // dictionaries.
                result = new InitObject(connection.SyncDeviceProtocol, loggerObject, false).ResetDevice();
            }
            finally
            {
                connection.Dispose();
            }
            return result;

        }

        #endregion

        #region GetCanDevice

        /// <summary>
        /// The default timeout applies only when a caller omits messageTimeout; the ConnectToDrive
        /// caller always passes one.
        /// </summary>
        private CanDevice GetCanDevice(ICanAdapter port, CanSettings settings, ILogger logger, uint messageTimeout = MessageTimeoutInMs)
        {
            return new CanDevice(port, settings, messageTimeout, logger);
        }

        #endregion

        #region Discover

        /// <summary>
        /// Timeout 0 makes the overload below use DiscoveryTimeout.
        /// </summary>
        public IList<IDiscoveryResult> Discover(params MediaType[] medias)
        {
            return Discover(0, medias);
        }

        /// <summary>
        /// Scans all available media using given MediaTypes.
        /// </summary>
        /// <param name="medias"></param>
        /// <param name="timeout">Timeout in ms for scan. If set to zero DiscoveryTimeout will be used.</param>
        /// <returns></returns>
        public IList<IDiscoveryResult> Discover(int timeout = 0, params MediaType[] medias)
        {
            ICanDeviceProvider canIdentifyFactory = null;
            canIdentifyFactory = new CanAdapterProviderWrapper();
            // Example: Discover(0, ...) scans for 10000 ms, while Discover(2500, ...) scans for
            // 2500 ms.
            if (timeout == 0) timeout = DiscoveryTimeout;
            // Only the first call builds DeviceDiscovery. The CAN provider wrapper, the SCAN
            // logger and the DataLinkDebugLoggingEnabled value captured then apply to every later
            // scan, and this factory is passed in as well.
            if (_deviceDiscovery == null)
                _deviceDiscovery = new DeviceDiscovery(_platform, this, _cpProtocolFactory,
                    _ddpProtocolFactory, _loggerFactory, canIdentifyFactory,
                    _loggerFactory.Create("SCAN", _userInfoProvider.DataLinkDebugLoggingEnabled), _userInfoProvider.DataLinkDebugLoggingEnabled);
            return _deviceDiscovery.Discover(timeout, medias);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases what was recorded for one device in three steps: its disposables are disposed,
        /// then its connections, then its permanent cache is saved. Each entry is removed
        /// afterwards, so a repeated call for the same device, an unknown device or null does
        /// nothing.
        /// </summary>
        public void Dispose(IDevice device)
        {
            if (device == null) return;
            lock (_disposablesLock)
            {
                if (_disposables.ContainsKey(device))
                {
                    foreach (var disposable in _disposables[device])
                        disposable.Dispose();
                    _disposables.Remove(device);
                }
            }
            lock (_connectionsLock)
            {
                if (_connections.ContainsKey(device))
                {
                    foreach (var disposable in _connections[device])
                        disposable.Dispose();
                    _connections.Remove(device);
                }
            }
            lock (_cachesLock)
            {
                if (_caches.ContainsKey(device))
                {
                    // The cache is saved through SaveChanges before its entry is removed; it is
                    // not disposed.
                    _caches[device].SaveChanges();
                    _caches.Remove(device);
                }
            }
        }

        /// <summary>
        /// Processes every recorded device in the same order as Dispose(IDevice): disposables, then
        /// connections, then each permanent cache is saved.
        /// </summary>
        public void Dispose()
        {
            lock (_disposablesLock)
            {
                foreach (var diapIDisposables in _disposables.Values)
                    foreach (var disposable in diapIDisposables)
                        disposable.Dispose();
                _disposables.Clear();
            }
            lock (_connectionsLock)
            {
                foreach (var diapDisposables in _connections.Values)
                    foreach (var disposable in diapDisposables)
                        disposable.Dispose();
                _connections.Clear();
            }
            lock (_cachesLock)
            {
                foreach (var permanentCache in _caches.Values)
                    if (permanentCache != null) permanentCache.SaveChanges();
            }
        }

        #endregion

        #region Non-interface members

        /// <summary>
        /// Builds a VLT drive over FC or DDCP. Without a custom link it opens TCP to ipAddress,
        /// using port or the layer default; with one, ipAddress and port are not read. Each branch
        /// builds its protocol stack, handshakes, and only after success composes the face
        /// services. The drive is then registered in _disposables and _connections.
        /// </summary>
        private IDrive ConnectToD(string ipAddress, int port, TransportLayer layer, IProtocolSettings protocolSettings,
            bool ping = true, IDataLink customDataLink = null)
        {
            IDataLink dataLink;
            ILogger dataLinkLogger;

            if (customDataLink == null)
            {
                // Example: DdcpOverTcp with port 0 connects to 5001, FcOverTcp with port 0
                // connects to 4000, and a nonzero port is always used as given.
                int defaultPort = layer == TransportLayer.DdcpOverTcp ? DdcpTcpDefaultPort : FcTcpDefaultPort;
                // The third TcpIpSettings argument is a fixed 1000 here, whereas
                // CreateHmiConnection passes protocolSettings.ConnectingTimeout in the same
                // position.
                var settings = new TcpIpSettings(ipAddress, port != 0 ? port : defaultPort, 1000);
                dataLinkLogger = GetDatalinkLogger(settings.Name);
                dataLink = new TcpIp(
                    settings,
                    _platform.Sockets,
                    _platform.Tasks,
                    _platform.CurrentTask,
                    dataLinkLogger,
                    ping ? _platform.Ping : null);
            }
            else
            {
                dataLink = customDataLink;
                // A custom link's own Name labels the data link logger.
                dataLinkLogger = GetDatalinkLogger(dataLink.Name);
            }

            IDataModelService dataModel = null;
            IFaultDiagnostics faultDiagnostics = null;
            IDeviceControlInterface controlInterface = null;
            IVariableValueService variableValueService = null;
            ICachedVariableValueService cachedVariableValueService = null;
            IDeviceInfoService deviceInfoService = null;

            IWizardService wizardService = null;
            IReferenceFactory referenceFactory = null;
            IFileSystemService fileSystemService = null;
            // This list goes to DeviceTimerFactory and is stored in _disposables under the drive,
            // so whatever it holds by then is disposed with the device.
            IList<IDisposable> disposables = new List<IDisposable>();
            var timerFactory = new DeviceTimerFactory(_platform.Timers, ref disposables);
            IDeviceConnection connection;
            ILogger driveLogger;

            switch (layer)
            {
                case TransportLayer.FcOverTcp:
                case TransportLayer.FcOverSerial:
                    // FC stack: one FcProtocol over the data link is shared by the connection and
                    // by the three raw FC services built after the handshake.
                    referenceFactory = new ReferenceFactory(ReferenceFactory.Protocol.FC);
                    var rawProtocol = new FcProtocol(dataLink, GetFcLogger(dataLink.Name));
                    connection = new FcConnection(dataLink, rawProtocol, _platform.CurrentTask, (int)protocolSettings.ConnectingTimeout, dataLinkLogger);
                    driveLogger = GetDriveLogger("VLT", connection.Identifier);
                    try
                    {
                        // The handshake runs before any service is built. On failure only the
                        // connection is disposed, the exception is rethrown, and nothing is
                        // registered.
                        connection.ReConnect();
                    }
                    catch
                    {
                        connection.Dispose();
                        throw;
                    }
                    // The parameter, data model and file system services each wrap the same
                    // rawProtocol, and the VLT face services are layered on them.
                    var parameterService = new FcParameterService(rawProtocol, driveLogger);
                    var fcDataModelService = new FcDataModelService(rawProtocol, driveLogger);
                    var fcFileSystemService = new FCFileSystemService(rawProtocol, driveLogger);

                    #region Face(s) Services

                    // The variable service feeds the cached variable service and the data model,
                    // and the data model feeds fault diagnostics and control. wizardService stays
                    // null on FC.
                    variableValueService = new VLTFCVariableValueService(parameterService, driveLogger);
                    cachedVariableValueService = new CachedVariableValueService(_cacheFactory, variableValueService, driveLogger);
                    dataModel = new VLTFCDataModelService(fcDataModelService, variableValueService, referenceFactory, driveLogger);
                    faultDiagnostics = new VLTFCFaultDiagnostics(dataModel, referenceFactory, driveLogger);
                    // On this branch only the control interface takes a timer from timerFactory.
                    controlInterface = new VLTFCDeviceControlInterface(variableValueService, dataModel, referenceFactory,
                        driveLogger, timerFactory.Create());
                    deviceInfoService = new GARDEZO.Device.VLT.Common.Drive.Identification.VLTDriveInfoService(variableValueService);
                    fileSystemService = new VLTFCFileSystemService(fcFileSystemService, driveLogger);
                    #endregion
                    break;
                case TransportLayer.DdcpOverTcp:
                    referenceFactory = new ReferenceFactory(ReferenceFactory.Protocol.DDCP);

                    #region Ethernet services

                    // DDCP stack: an async protocol over the link, a sync wrapper bounded by
                    // MessageTimeout, and one BusDeviceSelector shared by the raw services and the
                    // connection.
                    var asyncDdcpProtocol = new DDCPAsyncProtocol(dataLink, GetDdcpLogger(dataLink.Name));
                    var syncDdcpProtocol = new DDCPSyncProtocol(asyncDdcpProtocol, (int)protocolSettings.MessageTimeout);
                    var busDeviceSelector = new BusDeviceSelector();
                    // Raw protocol services
                    var ddcpServices = new DDCPProtocolServices(
                        syncDdcpProtocol, 
                        _cacheFactory, 
                        busDeviceSelector);

                    #endregion

                    connection = new DdcpConnection(dataLink, asyncDdcpProtocol, ddcpServices, _platform.CurrentTask, (int)protocolSettings.ConnectingTimeout, dataLinkLogger, busDeviceSelector);
                    driveLogger = GetDriveLogger("VLT", connection.Identifier);
                    try
                    {
                        // Same order as FC: connect first, and build the face services only after
                        // the handshake succeeds.
                        connection.ReConnect();
                    }
                    catch
                    {
                        connection.Dispose();
                        throw;
                    }
                    #region Face(s) services
                    // Language text comes from a static service bound to the user info provider.
                    // fileSystemService stays null on DDCP, and the control interface here gets no
                    // timer.
                    var languageService = new StaticLanguageService(_userInfoProvider);
                    variableValueService = new VLTDDCPVariableValueService(ddcpServices, _cacheFactory, referenceFactory, driveLogger);
                    cachedVariableValueService = new CachedVariableValueService(_cacheFactory, variableValueService, driveLogger);
                    // The data model and fault diagnostics read through the cached variable
                    // service, while the drive info service gets the uncached one.
                    dataModel = new VLTDDCPDataModelService(syncDdcpProtocol, ddcpServices, cachedVariableValueService, languageService, referenceFactory, driveLogger);
                    faultDiagnostics = new VLTDDCPFaultDiagnostics(ddcpServices, languageService, dataModel, cachedVariableValueService, referenceFactory, driveLogger);
                    controlInterface = new VLTDDCPDeviceControlInterface(
                        ddcpServices, // Powercard
                        variableValueService,
                        cachedVariableValueService,
                        dataModel,
                        ddcpServices,
                        _platform.CurrentTask,
                        referenceFactory,
                        driveLogger);
                    deviceInfoService = new VLTDDCPDriveInfoService(ddcpServices, languageService, variableValueService);
                    wizardService = new VLTDDCPWizardService(ddcpServices, ddcpServices, dataModel, languageService, _userInfoProvider, referenceFactory, cachedVariableValueService, driveLogger);
                    #endregion
                    break;
                default:
                    // Any other layer, HMI layers included, is rejected here before a connection
                    // object exists.
                    throw new NotSupportedException(string.Format(
                        "Layer {0} not suppoted with this device type.", layer));
            }
            // VLTDrive receives the cached variable service and whichever of wizardService and
            // fileSystemService the branch filled; the other one is null.
            var drive = new VLTDrive(
                cachedVariableValueService,
                controlInterface,
                faultDiagnostics,
                dataModel,
                deviceInfoService,
                wizardService,
                connection,
                referenceFactory,
                fileSystemService,
                driveLogger);
            // The drive object is the key in both dictionaries, so a later Dispose(drive) finds
            // both entries.
            lock (_disposablesLock)
            {
                _disposables.Add(drive, disposables);
            }
            lock (_connectionsLock)
            {
                _connections.Add(drive, new List<IDisposable> { connection });
            }
            return drive;
        }

        /// <summary>
        /// Takes an HMI connection and builds the drive type its DeviceType names: V100, V20, or
        /// NXP/NXS. Any other type throws NotSupportedException before anything is registered. All
        /// branches share one HMI reference factory and one disposables list fed through
        /// timerFactory, and the drive is registered and logged at the end.
        /// </summary>
        internal IDrive ConnectToV(HmiConnectionBase connection)
        {
            IList<IDisposable> disposables = new List<IDisposable>();
            var timerFactory = new DeviceTimerFactory(_platform.Timers, ref disposables);
            var referenceFactory = new ReferenceFactory(ReferenceFactory.Protocol.HMI);
            // Read once; it selects the branch and, for NX devices, also the logger name, drive
            // info and data model type.
            var deviceType = connection.DeviceType;
            ILogger driveLogger;
            InitObject initObject;
            IDrive drive;
            switch (deviceType)
            {
                case DeviceType.V100:
                    #region V100 Initialization

                    // Logger.
                    driveLogger = GetDriveLogger("V100", connection.Identifier);


                    // IInfo.
                    initObject = new InitObject(connection.SyncDeviceProtocol, driveLogger);
                    // IV100Database.
                    var v100Database = new V100DataAccessObject(
                        connection.SyncDeviceProtocol,
                        referenceFactory,
                        driveLogger,
                        maxReplySize: 512);

                    var v100Device = new V100PowerUnitObject(
                        connection.SyncDeviceProtocol,
                        driveLogger);

                    // IParameterObject.
                    var v100ParameterObject = new V100ParameterAccessObject(
                        connection.SyncDeviceProtocol,
                        driveLogger,
                        0,
                        512);

                    // ICachedVariableValueService
                    var variableValueService = new V100VariableValueService(
                        v100Database,
                        v100Device,
                        v100ParameterObject,
                        referenceFactory,
                        driveLogger
                        );

                    // uninitializedValueService is the cached wrapper over variableValueService.
                    // The language provider and datalogger read through it, and so do the data
                    // element factory, drive info and drive when no permanent cache exists.
                    var uninitializedValueService = new CachedVariableValueService(
                        _cacheFactory,
                        variableValueService,
                        driveLogger);

                    // ILanguageNumberProvider
                    var languageNumberProvider = new V100LanguageNumberProvider(
                        _userInfoProvider,
                        uninitializedValueService,
                        referenceFactory);

                    //  IGeminiDataTableService, IGeminiDictionary.
                    var geminiDataTableBaseService = new V100DataTableObject(connection.SyncDeviceProtocol,
                        driveLogger,
                        maxReplySize: 512);

                    // Data table chain: the raw V100DataTableObject, then V100DataTableService,
                    // then CachedDataTableService, which also takes languageNumberProvider.
                    var geminiDataTableService = new V100DataTableService(
                        _cacheFactory,
                        geminiDataTableBaseService,
                        referenceFactory,
                        driveLogger);

                    var cachedDataTableService = new CachedDataTableService(
                        _cacheFactory,
                        geminiDataTableService,
                        languageNumberProvider,
                        driveLogger);

                    SerializablePermanentServiceCache cache = null;
                    // A permanent cache exists only when PermanentCachePath is non-empty. It is
                    // backed by V100Dump.xml in that folder and wraps both the cached values and
                    // the cached data table.
                    if (!string.IsNullOrEmpty(_userInfoProvider.PermanentCachePath))
                    {
                        cache = new SerializablePermanentServiceCache(
                            Path.Combine(_userInfoProvider.PermanentCachePath, "V100Dump.xml"),
                            _cacheFactory, uninitializedValueService, cachedDataTableService,
                            referenceFactory, driveLogger);
                    }
                    // Cyclic reference to allow for optimization in the cached datatable.
                    geminiDataTableService.CachedDataTableService = cache;
                    // Face data model [IDataModelService] is the interface for all services that comes together as a part of the data model.
                    var gemDatamodel = cache != null
                        ? new V100DataElementFactory(_cacheFactory, cache, cache, referenceFactory, driveLogger)
                        : new V100DataElementFactory(_cacheFactory, cachedDataTableService, uninitializedValueService,
                            referenceFactory, driveLogger);

                    // One V100HandledToolInterface is shared by the control interface and fault
                    // diagnostics, and each of the two takes its own timer.
                    var gemcontrolInterface = new V100HandledToolInterface(
                        new V100ToolInterfaceObject(connection.SyncDeviceProtocol, referenceFactory, driveLogger, 0, 512), driveLogger, timerFactory.Create());

                    // IDeviceControlInterface. Face control interface.
                    var v20Control = new V100DeviceControlInterface(
                        gemcontrolInterface, driveLogger, timerFactory.Create(), _platform.CurrentTask);

                    // IFaultDiagnostics. Face fault diagnostics.
                    var gemfaultDiagnostics = new V100FaultDiagnostics(
                        gemcontrolInterface, gemDatamodel, cachedDataTableService, referenceFactory, driveLogger);


                    // IDataModelService All inclusive data model object withh facet methods, based on selected developttransport and datatable.
                    var datamodel = new V100DataModelService(_cacheFactory, gemDatamodel, cachedDataTableService, referenceFactory,
                        driveLogger);

                    // IDeviceValueProvider. Handle to device values.
                    var v20DeviceInfo = new V100VariableValueFormatterService(cachedDataTableService, gemDatamodel, referenceFactory);
                    // Set after construction because the formatter needs gemDatamodel, which
                    // already depends on variableValueService through the cached wrapper; the
                    // formatter could not exist when variableValueService was created.
                    variableValueService.VariableValueFormatterService = v20DeviceInfo;

                    // IDriveInfoService.
                    var driveinfoService = cache != null
                        ? new V100DriveInfoService(cache, cache, initObject, v20DeviceInfo, referenceFactory, driveLogger)
                        : new V100DriveInfoService(cachedDataTableService, uninitializedValueService, initObject, v20DeviceInfo, referenceFactory, driveLogger);

                    #region Face datalogger services

                    // IGeminiDataloggerObject.
                    var geminiDataloggerObject = new V100DataloggerObject(connection.SyncDeviceProtocol,
                        driveLogger,
                        maxReplySize: 512);

                    // IV100FileSystemObject.
                    var geminiFileSystemObject = new V100FileSystemObject(connection.SyncDeviceProtocol,
                        driveLogger,
                        maxReplySize: 512);

                    // Create the v100FileSystemService.
                    var geminiFileSystemService = new V100FileSystemService(geminiFileSystemObject, driveLogger);

                    // The datalogger gets timerFactory itself rather than a single timer, and
                    // reads values through the cached wrapper, never through the permanent cache.
                    var datalogger = new V100DataloggerServiceFactory(
                        geminiDataloggerObject, geminiFileSystemService, timerFactory, referenceFactory, uninitializedValueService, driveLogger);
                    #endregion

                    // IDrive

                    if (cache != null)
                    {
                        // Restore runs after the drive is built, and the cache is then recorded in
                        // _caches so that Dispose saves it.
                        drive = new V100Drive(cache, cache, v20Control, gemfaultDiagnostics, datamodel, driveinfoService, datalogger, connection, geminiFileSystemService, referenceFactory, driveLogger);
                        cache.Restore();
                        lock (_cachesLock)
                        {
                            _caches.Add(drive, cache);
                        }
                    }
                    else
                    {
                        // Without a permanent cache the drive reads directly from the
                        // runtime-cached value and data table services.
                        drive = new V100Drive(uninitializedValueService, cachedDataTableService, v20Control, gemfaultDiagnostics,
                            datamodel, driveinfoService, datalogger, connection, geminiFileSystemService, referenceFactory, driveLogger);
                    }

                    #endregion
                    break;
                case DeviceType.V20:
                    #region V20 Initialization

                    // Logger.
                    driveLogger = GetDriveLogger("V20", connection.Identifier);

                    // IParameterDefinitionObject.
                    var v20FaultObjects = new NXFaultObjects(connection.SyncDeviceProtocol, driveLogger);

                    // Face fault diagnostics.
                    var v20faultDiagnostics = new NXFaultDiagnostics(v20FaultObjects, v20FaultObjects, driveLogger);

                    // INxeVariableObject.
                    var v20VariableObject = new NXVariableObject(connection.SyncDeviceProtocol, driveLogger);

                    // INxeVariableDefinitionObject.
                    var v20VariableDefinitionObject = new NXVariableDefinitionObject(connection.SyncDeviceProtocol, driveLogger);

                    // IPowerControlPlaceObject.
                    var v20ScControlPlaceObject = new NXScControlPlaceObject(connection.SyncDeviceProtocol, driveLogger);

                    // IDeviceValueProvider. Handle to device values.
                    var variableValueFormatter = new NXVariableValueFormatterService(v20VariableObject, _cacheFactory, driveLogger);

                    // Face variable.
                    var v20variableValueService = new NXVariableValueService(v20VariableObject, v20VariableDefinitionObject, variableValueFormatter, _cacheFactory,
                        new NXSystemParameterObject(connection.SyncDeviceProtocol, driveLogger), driveLogger);

                    // ISlowCacheVariableValueService.
                    var v20CachedVariableValueService = new CachedVariableValueService(_cacheFactory, v20variableValueService, driveLogger);

                    // IDeviceControlInterface. Face control interface.
                    var v20Controlv20 = new V20DeviceControlInterface(v20VariableObject, v20ScControlPlaceObject,
                        driveLogger, timerFactory.Create(), _platform.CurrentTask);

                    // IDrive
                    drive = new V20Drive(v20CachedVariableValueService, null, v20Controlv20, v20faultDiagnostics, null, connection, referenceFactory, driveLogger);
                    #endregion
                    break;
                case DeviceType.NXP:
                case DeviceType.NXS:
                    // Example: an NXS device logs as NXS(<connection identifier>), and an NXP
                    // device as NXP(<connection identifier>).
                    driveLogger = GetDriveLogger(deviceType == DeviceType.NXS ? "NXS" : "NXP", connection.Identifier);
                    initObject = new InitObject(connection.SyncDeviceProtocol, driveLogger);

                    #region nxe objects

                    // IParameterDefinitionObject.
                    var defObject = new NXFaultObjects(connection.SyncDeviceProtocol, driveLogger);
                    // defObject is passed twice, so both parameters of NXFaultDiagnostics are the
                    // same NXFaultObjects instance.
                    var defObjectD = new NXFaultDiagnostics(defObject, defObject, driveLogger);

                    // INxeVariableObject.
                    var variableOverHmiObject = new NXVariableObject(connection.SyncDeviceProtocol, driveLogger);

                    // INxeVariableDefinitionObject.
                    var variableDefObject = new NXVariableDefinitionObject(connection.SyncDeviceProtocol, driveLogger);

                    // INxeVariableObject.
                    var systemVariableOverHmiObject = new NXSystemVariableObject(connection.SyncDeviceProtocol, driveLogger);

                    // IPowerControlPlaceObject.
                    var powerHMI = new NXScControlPlaceObject(connection.SyncDeviceProtocol, driveLogger);

                    // IApplicationNameObject.
                    var applicationNameObject = new NXApplicationNameObject(connection.SyncDeviceProtocol, driveLogger);

                    // IDeviceValueProvider. Handle to device values.
                    var nxVariableValueFormatter = new NXVariableValueFormatterService(variableOverHmiObject, _cacheFactory, driveLogger);

                    var systemParameterObject = new NXSystemParameterObject(connection.SyncDeviceProtocol, driveLogger);

                    // Face variable
                    var face = new NXVariableValueService(variableOverHmiObject, variableDefObject, nxVariableValueFormatter, _cacheFactory,
                        systemParameterObject, driveLogger);

                    // ISlowCacheVariableValueService
                    var eaValues = new CachedVariableValueService(_cacheFactory, face, driveLogger);

                    // IDeviceControlInterface. Face control interface.
                    var initNCPControl = new NXPDeviceControlInterface(variableOverHmiObject, powerHMI,
                        driveLogger, timerFactory.Create(), _platform.CurrentTask);

                    //Drive info
                    var deviceInfo = new NXDriveInfoService(
                        deviceType,
                        eaValues,
                        initObject,
                        systemVariableOverHmiObject,
                        applicationNameObject,
                        referenceFactory,
                        driveLogger);

                    #endregion

                    // Application update.
                    var processObject = new GARDEZO.Device.NXBase.Transport.NXInitObject(connection.SyncDeviceProtocol, driveLogger);
                    var vfsObject = new NXVfsObject(connection.SyncDeviceProtocol, driveLogger);
                    var vfsExecuter = new VfsExecuter(new VfsParser(driveLogger),
                        vfsObject, 
                        initObject, driveLogger);

                    var applicationUpdateService = new NXApplicationUpdateService(vfsExecuter, initNCPControl,
                        deviceInfo, processObject, applicationNameObject, driveLogger);

                    #region Datamodel services

                    var parameterDefinitionObject = new NXParameterDefinitionObject(connection.SyncDeviceProtocol, driveLogger);
                    var parameterSetObject = new NXParameterSetTransferObject(
                        connection.SyncDeviceProtocol, 
                        parameterDefinitionObject,
                        driveLogger);
                    var navigationDefinitionObject = new NXNavigationDefinitionObject(connection.SyncDeviceProtocol, driveLogger);
                    var variableDefinitionObject = new NXVariableDefinitionObject(connection.SyncDeviceProtocol, driveLogger);
                    var referenceDefinitionObject = new NXReferenceDefinitionObject(connection.SyncDeviceProtocol, driveLogger);

                    // NXDataTableConnection gathers the definition objects, the VFS and process
                    // objects, and the sync protocol; NXDataModelService reads tables through it
                    // using the platform's database connections.
                    var dataTableConnection = new NXDataTableConnection(
                        parameterSetObject,
                        parameterDefinitionObject,
                        navigationDefinitionObject,
                        variableDefinitionObject,
                        referenceDefinitionObject,
                        vfsObject,
                        processObject,
                        variableOverHmiObject,
                        applicationNameObject,
                        deviceInfo,
                        connection.SyncDeviceProtocol,
                        driveLogger);

                    var nxDatamodel = new NXDataModelService(
                        _platform.DatabaseConnections,
                        dataTableConnection,
                        eaValues,
                        deviceInfo,
                        initObject,
                        deviceType,
                        referenceFactory,
                        driveLogger);
                    #endregion

                    #region Datalogger services

                    IDataloggerServiceFactory nxDatalogger = null;
                    // Only NXP gets a datalogger; for NXS, nxDatalogger stays null and the drive
                    // receives null.
                    if (deviceType == DeviceType.NXP)
                    {
                        var nxDataloggerObject = new NXPDataloggerObject(connection.SyncDeviceProtocol, _platform.CurrentTask,
                            referenceFactory, driveLogger);
                        nxDatalogger = new NXPDataloggerServiceFactory(nxDataloggerObject, eaValues, referenceFactory,
                            _platform.CurrentTask, timerFactory, driveLogger);
                    }
                    #endregion

                    #region Monitoring service

                    NXMonitoringService monitoringService = null;
                    // Monitoring needs the async protocol; when the connection has none, the drive
                    // receives a null monitoring service.
                    if (connection.AsyncDeviceProtocol != null)
                    {
                        monitoringService = new NXMonitoringService(
                            new NXMeasureObject(connection.SyncDeviceProtocol, connection.AsyncDeviceProtocol, driveLogger));
                    }
                    #endregion
                    
                    // ISafetyFunctions.
                    #region Safety

                    var safetyService = new SafetyService(
                        new Device.Base.Transport.SafetyObject(connection.SyncDeviceProtocol, driveLogger),
                        driveLogger, 
                        _platform.MD5, 
                        timerFactory.Create());
                    
                    // Adding it to disposables ties the safety service to the device, since
                    // Dispose(device) disposes this list.
                    disposables.Add(safetyService);
                    
                    #endregion
                    // The eighth argument is null here; ConnectToS puts firmwareFlashService in
                    // that position.
                    drive = new NXPDrive(eaValues, initNCPControl, defObjectD, deviceInfo, nxDatalogger,
                        safetyService,
                        applicationUpdateService, null, connection, nxDatamodel, monitoringService, referenceFactory, driveLogger);
                    break;
                default:
                    throw new NotSupportedException("Device type not supported!");
            }
            #region Gather everything

            // Registration happens only after a branch has finished without throwing.
            lock (_disposablesLock)
            {
                _disposables.Add(drive, disposables);
            }
            lock (_connectionsLock)
            {
                _connections.Add(drive, new List<IDisposable> { connection });
            }
            #endregion
            driveLogger.InfoWithFormat("Communication initialized.");
            return drive;
        }

        /// <summary>
        /// Builds an NXP drive that carries only a firmware flash service over SLoad, sharing one
        /// serial link between SLoad and an HMI connection. A custom link is used directly if it is
        /// an ISerialDataLink and otherwise wrapped in ToSerialPortWrapper. Without a custom link
        /// the layer must be SLoadOverSerial, or ArgumentNullException is thrown.
        /// </summary>
        internal IDrive ConnectToS(TransportLayer layer, string comPort, IProtocolSettings protocolSettings, int baudRate = 0,
            IDataLink customDataLink = null)
        {

            protocolSettings = protocolSettings ?? new DefaultProtocolSettings();

            IList<IDisposable> disposables = new List<IDisposable>();
            var timerFactory = new DeviceTimerFactory(_platform.Timers, ref disposables);
            ISerialDataLink dataLink = null;
            ILogger comLogger = null;
            SLoadConnection connection = null;
            if (customDataLink != null)
            {
                if (customDataLink is ISerialDataLink)
                {
                    dataLink = customDataLink as ISerialDataLink;
                }
                else dataLink = new ToSerialPortWrapper(customDataLink);
                comLogger = GetDatalinkLogger(dataLink.Name);
            }
            else if (layer == TransportLayer.SLoadOverSerial)
            {
                var settings = new SerialPortSettings(comPort, baudRate);
                // The logger name has the baud rate's text replaced with N/A.
                comLogger = GetDatalinkLogger(settings.Name.Replace(baudRate.ToString(), "N/A"));
                dataLink = new GARDEZO.Communication.Serial.SerialPort(settings, comLogger);
            }
            else
            {
                throw new ArgumentNullException("dataLink");
            }


            #region Base layer communication
            // SLoad stack: an async protocol over the link, wrapped by a sync protocol that also
            // holds the link; the two get their own loggers named asyncSload and syncSload plus
            // the link name.
            var protocol = new SLoadSyncProtocol(new SLoadAsyncProtocol(dataLink, GetSLoadLogger("asyncSload" + dataLink.Name)), dataLink,
                    _platform.CurrentTask, GetSLoadLogger("syncSload" + dataLink.Name));
            connection = new SLoadConnection(dataLink, _platform.CurrentTask, (int)protocolSettings.ConnectingTimeout, comLogger);
            // DeviceType is read before ReConnect runs, and here it only chooses NXS or NXP for
            // the logger name.
            var drivelogger = GetDriveLogger(connection.DeviceType == DeviceType.NXS ? "NXS" : "NXP", connection.Identifier);

            var services = new SLoadProtocolServices(protocol, drivelogger);
            #endregion

            #region Transport layers

            // SharedDataLink wraps the same serial link so the HMI connection below can use it
            // alongside SLoad; the flash service receives both the raw link and the shared one.
            var sharedDataLink = new SharedDataLink(dataLink, GetDriveLogger("NX", "SharedDataLink"));
            // Because throwOnError is false, a failed HMI handshake still returns the unconnected
            // HMI connection and the SLoad path continues. Since a custom link is given, the
            // shared link replaces the serial port CreateHmiConnection builds from comPort at
            // InitialBaudRate (9600).
            var hmi = CreateHmiConnection(TransportLayer.HmiOverSerial, comPort, protocolSettings, 0, 0, InitialBaudRate, drivelogger, 
                null, sharedDataLink, false);
            var initObject = new InitObject(hmi.SyncDeviceProtocol, drivelogger);
            var variableObject = new NXVariableObject(hmi.SyncDeviceProtocol, drivelogger);
            var scControlPlaceObject = new NXScControlPlaceObject(hmi.SyncDeviceProtocol, drivelogger);
            var control = new NXPDeviceControlInterface(variableObject, scControlPlaceObject, drivelogger, timerFactory.Create(),
                _platform.CurrentTask);

            var firmwareFlashService = new NXFirmwareFlashService(
                services, 
                hmi,
                initObject, 
                control,
                dataLink, 
                sharedDataLink, 
                _platform.CurrentTask,
                drivelogger);
            
            #endregion

            // The connection is opened only after all services are built. If it fails, the
            // timers in disposables, the connection and the HMI connection are disposed, since
            // none of them were registered yet.
            try
            {
                connection.ReConnect((int)protocolSettings.ConnectingTimeout);
            }
            catch
            {
                foreach (var disposable in disposables)
                    disposable.Dispose();
                connection.Dispose();
                hmi.Dispose();
                throw;
            }
            // Only firmwareFlashService and the connection are set; every other service argument
            // of NXPDrive is null.
            IDrive drive = new NXPDrive(null, null, null, null, null, null, null, firmwareFlashService, connection, null, null, null,
                drivelogger);
            lock (_disposablesLock)
            {
                _disposables.Add(drive, disposables);
            }
            lock (_connectionsLock)
            {
                // Both the SLoad connection and the HMI connection are registered, so
                // Dispose(drive) disposes both.
                _connections.Add(drive, new List<IDisposable> { connection, hmi });
            }
            drivelogger.InfoWithFormat("Communication initialized.");
            return drive;

        }

        #region Protocol Factory

        /// <summary>
        /// Creates the data link for the HMI layer, wraps it in the HMI protocol and in a
        /// connection class matching the link, then handshakes. A customDataLink replaces the link
        /// built by the switch. A failed handshake disposes the connection and rethrows, unless
        /// throwOnError is false, in which case the unconnected connection is returned.
        /// </summary>
        private HmiConnectionBase CreateHmiConnection(TransportLayer layer, string ipOrSerialport, IProtocolSettings protocolSettings,
            int portIn = 0, int portOut = 0, int baudRate = 0, ILogger logger = null, IPing ping = null, IDataLink customDataLink = null, bool throwOnError = true)
        {
            IDataLink dataLink = null;
            ISerialDataLink serialDataLink = null;
            DataLinkType dataLinkType = DataLinkType.Serial;
            ILogger dataLinkLogger = null;
            HmiConnectionBase connection = null;

            #region Setup connection objects
            switch (layer)
            {
                // Serial and UDP set both serialDataLink and dataLink, while TCP sets only
                // dataLink; that difference later selects the connection class.
                case TransportLayer.HmiOverSerial:
                    // Try to connect to a serial port.
                    var settings = new SerialPortSettings(ipOrSerialport, baudRate);
                    dataLinkLogger = GetDatalinkLogger(settings.Name);
                    var port = new GARDEZO.Communication.Serial.SerialPort(settings, dataLinkLogger);
                    serialDataLink = port;
                    dataLink = port;
                    dataLinkType = DataLinkType.Serial;
                    break;
                case TransportLayer.HmiOverTcp:
                    // Example: portIn 0 gives port 65381 (HmiTcpDefaultPort), and the connect
                    // timeout is protocolSettings.ConnectingTimeout.
                    var tcpipSettings = new TcpIpSettings(ipOrSerialport, portIn != 0 ? portIn : HmiTcpDefaultPort, (int) protocolSettings.ConnectingTimeout);
                    dataLinkLogger = GetDatalinkLogger(tcpipSettings.Name);
                    dataLink = new TcpIp(tcpipSettings,
                        _platform.Sockets,
                        _platform.Tasks,
                        _platform.CurrentTask,
                        dataLinkLogger,
                        ping);
                    dataLinkType = DataLinkType.TcpIp;
                    break;
                case TransportLayer.HmiOverUdp:
                    // portIn, portOut and baudRate are passed to the virtual port unchanged, even
                    // when they are 0.
                    var udSettings = new VirtualSerialPortSettings(ipOrSerialport, portIn, portOut, baudRate, (int) protocolSettings.ConnectingTimeout);
                    dataLinkLogger = GetDatalinkLogger(udSettings.Name);
                    var uPort = new VirtualSerialPort(udSettings, _platform.Sockets, _platform.Tasks, _platform.CurrentTask, dataLinkLogger, ping);
                    serialDataLink = uPort;
                    dataLink = uPort;
                    dataLinkType = DataLinkType.Udp;
                    break;
                default:
                    // Layers outside HMI need a custom link. In that case dataLinkType stays
                    // Serial and dataLinkLogger stays null.
                    if (customDataLink == null) throw new ArgumentNullException("customDataLink");
                    break;
            }

            // connection is still null at this point, so this block always runs.
            if (connection == null)
            {
                if (customDataLink != null)
                {
                    // The custom link overrides the link from the switch, while dataLinkType and
                    // dataLinkLogger keep the values the layer case set.
                    dataLink = customDataLink;
                }
                // Stack is usually power specific, but can be made generic with the abstraction of the init object.
                var hmiSettings = new HmiSettings
                {
                    AckTimeout = protocolSettings.ResendTimeout,
                    ResendCount = protocolSettings.ResendCount,
                    IdleDelay = protocolSettings.IdleDelay,
                    TimerTick = protocolSettings.TimerTick,
                    MaxBlockDataSize = protocolSettings.MaxBlockDataSize,
                    MaxMessageDataSize = protocolSettings.MaxMessageDataSize,
                    MaxBlockDataSizForNx = protocolSettings.MaxBlockDataSizForNx
                };


                // Each HMI stack gets its own platform timer. A logger argument, when given,
                // replaces the default Hmi(<link name>) protocol logger.
                var hmi = new GARDEZO.Communication.HMIProtocol.Hmi(dataLink, dataLinkType, _platform.Tasks, _platform.CurrentTask,
                    _platform.Timers.Create(), logger ?? GetHmiLogger(dataLink.Name), hmiSettings);
                // A custom link gives HmiConnectionBase, TCP gives TcpHmiConnection, and serial or
                // UDP gives SerialHmiConnection with baudRate. Example: HmiOverUdp without a
                // custom link has serialDataLink set, so it ends as a SerialHmiConnection.
                if (customDataLink != null)
                {
                    connection = new HmiConnectionBase(dataLink, hmi, null, _platform.CurrentTask, (int)protocolSettings.ConnectingTimeout,
                        (int)protocolSettings.MessageTimeout, dataLinkLogger);
                }
                else if (serialDataLink == null)
                {
                    connection = new TcpHmiConnection(dataLink, hmi, _platform.CurrentTask, (int)protocolSettings.ConnectingTimeout,
                        (int)protocolSettings.MessageTimeout, dataLinkLogger);
                }
                else
                {
                    connection = new SerialHmiConnection(baudRate, serialDataLink, hmi, _platform.CurrentTask, (int)protocolSettings.ConnectingTimeout,
                        (int)protocolSettings.MessageTimeout, dataLinkLogger);

                    #endregion
                }
            }

            try
            {
                // The handshake runs for every connection this method returns, whether its link
                // was built here or supplied.
                connection.ReConnect((int) protocolSettings.ConnectingTimeout);
            }
            catch
            {
                // With throwOnError false the exception is swallowed, and the connection is
                // returned without being disposed.
                if (throwOnError)
                {
                    connection.Dispose();
                    throw;
                }
            }
            return connection;
        }

        #region Loggers
        /// <summary>
        /// The logger is named exactly by the link name and uses the data-link debug flag.
        /// </summary>
        private ILogger GetDatalinkLogger(string dataLinkName)
        {
            return _loggerFactory.Create(String.Format("{0}", dataLinkName), _userInfoProvider.DataLinkDebugLoggingEnabled);
        }

        private ILogger GetHmiServerLogger(string dataLinkName)
        {
            return GetProtocolLogger("HMIServer", dataLinkName);
        }

        /// <summary>
        /// For a null link name, as from GetAvailableCanAdapters, the logger is named just Monbus.
        /// </summary>
        private ILogger GetMonitorbusLogger(string dataLinkName)
        {
            return GetProtocolLogger("Monbus", dataLinkName);
        }

        private ILogger GetHmiLogger(string dataLinkName)
        {
            return GetProtocolLogger("Hmi", dataLinkName);
        }

        private ILogger GetFcLogger(string dataLinkName)
        {
            return GetProtocolLogger("FC", dataLinkName);
        }

        private ILogger GetDdcpLogger(string dataLinkName)
        {
            return GetProtocolLogger("DDCP", dataLinkName);
        }

        private ILogger GetSLoadLogger(string dataLinkName)
        {
            return GetProtocolLogger("SLoad", dataLinkName);
        }

        /// <summary>
        /// Drive loggers always have debug enabled. Example: ("V100", id) gives V100(id).
        /// </summary>
        private ILogger GetDriveLogger(string driveName, string connectionName)
        {
            return _loggerFactory.Create(String.Format("{0}({1})", driveName, connectionName), true);
        }

        /// <summary>
        /// Example: ("FC", "COM3") gives FC(COM3), while a null or empty link name gives just FC.
        /// Every protocol logger uses ProtocolDebugLoggingEnabled.
        /// </summary>
        private ILogger GetProtocolLogger(string name, string dataLinkName)
        {
            if (string.IsNullOrEmpty(dataLinkName))
            {
                return _loggerFactory.Create(name, _userInfoProvider.ProtocolDebugLoggingEnabled);
            }
            return _loggerFactory.Create(String.Format("{0}({1})", name, dataLinkName), _userInfoProvider.ProtocolDebugLoggingEnabled);
        }

        #endregion

        #endregion

        #endregion
    }
}
