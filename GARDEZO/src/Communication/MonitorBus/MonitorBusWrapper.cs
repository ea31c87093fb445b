/*
 * Drives an IMonitorBus library to discover CAN adapters, connect to one of them at a baud rate,
 * and exchange messages with devices by CAN id. Connect loads the port's driver and scans the
 * hardware. It then refreshes the port from the discovered adapters, hands the library the
 * board-info and route-table INI files built by IniSetups, opens the connection and sets the baud
 * rate. The send methods pass their native calls through one shared lock and turn return codes 1
 * and 2 into exceptions. Dispose closes the library down and marks the wrapper Disconnected.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.MonitorBus.Configuration;
using GARDEZO.Communication.MonitorBus.Interfaces;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.HMI;
using System.Threading;

// ReSharper disable InconsistentNaming

namespace GARDEZO.Communication.MonitorBus
{
    internal class MonitorBusWrapper : IDisposable
    {
        #region Fields

        private ICanAdapter _canDevicePort;

        private uint _baudRate;

        private readonly ILogger _logger;

        /// <summary>
        /// These are the driver ids handed to MonLoadDriverLib and stored on each CanDevicePort.
        /// </summary>
        internal static int SystecCandrv = 0;
        internal static int IxxatOtherCandrv = 1;
        internal static int IxxatCannetCandrv = 2;
        internal static int IxxatVci3Candrv = 3;
        internal static int Wrm247Candrv = 5;
        
        /// <summary>
        /// GetCanAdapters tries only these ids, and in this order, so adapters from earlier drivers
        /// appear first in its result.
        /// </summary>
        private readonly List<int> _supportedDrivers = new List<int>() {
            SystecCandrv,
            IxxatCannetCandrv,
            IxxatOtherCandrv,
            IxxatVci3Candrv
        };

        private readonly IMonitorBus _monitorbus;
        /// <summary>
        /// Allows only one native message exchange at a time on this wrapper. Building the response
        /// object happens outside the lock.
        /// </summary>
        private readonly object _communicationLock = new object();
        /// <summary>
        /// Connect and Initialize set this to Connected, and Dispose sets it back to Disconnected.
        /// </summary>
        private ProtocolState _state = ProtocolState.Disconnected;

        #endregion //Fields

        #region Constructor

        internal MonitorBusWrapper(ILogger logger, IMonitorBus monitorbus)
        {
            _logger = logger;
            _monitorbus = monitorbus;
        }

        #endregion //Constructor

        #region Internals

        internal uint CurrentBaudRate
        {
            get { return _baudRate; }
        }

        /// <summary>
        /// Initializes the library only; no port is chosen and no connection is opened.
        /// </summary>
        internal bool Initialize()
        {
            return _monitorbus.Initialize();
        }

        /// <summary>
        /// The library's own init result is ignored. If Connect fails, the method logs, disposes
        /// the library and throws, so true is the only value a caller ever receives.
        /// </summary>
        internal bool Initialize(uint baudRate, ICanAdapter port)
        {
            _canDevicePort = port;
            _monitorbus.Initialize();
            if (Connect(baudRate))
            {
                _state = ProtocolState.Connected;
                return true;
            }

            _logger.ErrorWithFormat("Failed to connect to Monitorbus");
            Dispose();
            throw new Exception("Failed to Initialize MonitorBus! see log for details");
        }

        /// <summary>
        /// Sleeps one second before and after the native call, so a successful change takes at
        /// least two seconds. A port must already be set, because its Handle is read here.
        /// _baudRate changes only when the native call returns 0.
        /// </summary>
        internal bool ChangeBaudRate(uint newBaudRate)
        {
            Thread.Sleep(1000);
            var ret = _monitorbus.MonChangeBaudrate(_canDevicePort.Handle, newBaudRate);
            _logger.DebugWithFormat("Return Value from MONChangeBaudrate {0}-{1} was 0x{2}", _canDevicePort.Name, newBaudRate, ret);
            if (ret != 0)
            {
                _logger.ErrorWithFormat("Error changing baudRate");
                return false;
            }
            _baudRate = newBaudRate;
            Thread.Sleep(1000);
            return true;
        }

        /// <summary>
        /// A return of 0 means the driver loaded. Any other value is logged as a warning and gives
        /// false, which lets GetCanAdapters move on to the next driver.
        /// </summary>
        private bool ChangeCanDriver(int id)
        {
            var ret = _monitorbus.MonLoadDriverLib(id);
            _logger.DebugWithFormat("Return Value from MONLoadDriverLib with driver id {1} was 0x{0}", ret.ToString("X"), id);
            if (ret == 0)
            {
                _logger.DebugWithFormat("CAN driver {0} loaded succesfully.", id);
                return true;
            }
            _logger.WarningWithFormat("Error loading CAN driver {0}.", id);
            return false;
        }

        /// <summary>
        /// Returns the raw native code, and callers treat any nonzero value as failure.
        /// </summary>
        private long ScanHardware()
        {
            var ret = _monitorbus.MonScanCanHardware();
            _logger.DebugWithFormat("Return Value from MONScanHardware was 0x{0}", ret);
            return ret;
        }

        /// <summary>
        /// For each supported driver that loads, scans the hardware and reads the board list,
        /// making one CanDevicePort per board from its card info, board type, bus handle and the
        /// driver id. A driver that fails to load is skipped, but a failed scan or board-info read
        /// ends the whole search and returns the adapters found so far. The last driver loaded
        /// stays active, which is why Connect reloads its own driver afterwards.
        /// </summary>
        public List<CanDevicePort> GetCanAdapters()
        {
            var devicePorts = new List<CanDevicePort>();
            foreach (var currentDrv in _supportedDrivers)
            {
                if (ChangeCanDriver(currentDrv))
                {
                    var ret = ScanHardware();
                    if (ret != 0)
                    {
                        _logger.ErrorWithFormat("Error Scanning CAN Hardware");
                        return devicePorts;
                    }
                    // Room for at most 10 boards per driver. nrBoardsFound reports how many
                    // entries were filled.
                    var boardInfoStruct = new boardInfo_struct[10];
                    var nrBoardsFound = 0;
                    ret = _monitorbus.MonGetCanBoardInfo(ref boardInfoStruct, boardInfoStruct.Length, ref nrBoardsFound);
                    _logger.DebugWithFormat("Return Value from MONGetCanBoardInfo was 0x{0}", ret);
                    if (ret != 0)
                    {
                        _logger.ErrorWithFormat("Error Scanning CAN Hardware");
                        return devicePorts;
                    }
                    for (var i = 0; i < nrBoardsFound; i++)
                    {
                        devicePorts.Add(new CanDevicePort(CustomBitConverter.ToString(boardInfoStruct[i].szCardInfo, 0, 0), boardInfoStruct[i].lBoardType, boardInfoStruct[i].lMonbusHndl, currentDrv));
                    }
                }
            }
            return devicePorts;
        }

        /// <summary>
        /// Writes the INI files for the port, hands them to the library, opens the connection and
        /// sets the baud value. It then waits the full timeout and returns the drive number of each
        /// node the library reports as active. The native return codes are not checked along the
        /// way.
        /// </summary>
        public IList<int> GetActiveDevices(ICanAdapter port, int timeout, ILogger logger)
        {
            IList<int> active = new List<int>();

            // The driver id doubles as the file prefix, so this recreates the same temp files that
            // Connect writes for that driver.
            var boardtableini = IniSetups.GetBoardInfoConfigFile(port, port.DriverId.ToString(), 50);
            var routetableini = IniSetups.GetRouteSetupConfigFile(port, port.DriverId.ToString());

            _monitorbus.MonSetHardwareSetupFile(boardtableini, port.Name, port.Handle);
            _monitorbus.MonSetRouterSetupFile(routetableini, "ROUTETABLE");
            _monitorbus.MonOpenConnection();
            _monitorbus.MonChangeBaudrate(port.Handle, 50);

            var nrNodesFound = 0;
            // The whole timeout passes before the query, giving nodes time to report.
            Thread.Sleep(timeout);
            // 256 is passed as the capacity, and only the first nrNodesFound entries are read.
            _monitorbus.MonGetAllActiveNodesStatus(out DriveStatusMsgType[] nodes, 256, ref nrNodesFound);
            for (var i = 0; i < nrNodesFound; i++)
            {
                active.Add(nodes[i].drive);
            }

            return active;
        }

        /// <summary>
        /// Returns false at the first step that fails, after logging it, and leaves _state
        /// unchanged in that case. The driver is loaded and scanned before and after GetCanAdapters
        /// because that call leaves a different driver loaded.
        /// </summary>
        private bool Connect(uint baudRate)
        {
            if (_canDevicePort == null)
            {
                _logger.ErrorWithFormat("No port defined for communication");
                return false;
            }

            if (!ChangeCanDriver(_canDevicePort.DriverId))
            {
                return false;
            }

            var ret = ScanHardware();
            if (ret != 0)
            {
                _logger.ErrorWithFormat("Error Scanning CAN Hardware");
                return false;
            }
            // GetCanAdapters reloads drivers; the given port is kept, refreshed from the matching
            // adapter if one is found, and its own driver is then loaded and scanned again.
            var matchingPort = GetCanAdapters().Find(a => a.Name == _canDevicePort.Name && a.DriverId == _canDevicePort.DriverId);
            if (matchingPort != null)
            {
                _canDevicePort = matchingPort;
            }

            if (!ChangeCanDriver(_canDevicePort.DriverId))
            {
                return false;
            }

            ret = ScanHardware();
            if (ret != 0)
            {
                _logger.ErrorWithFormat("Error Scanning CAN Hardware");
                return false;
            }

            // The board file gets the fixed value 50 with the current port's handle; the requested
            // baud rate is applied later by ChangeBaudRate. The adapter name serves as the region
            // so it matches the section that GetBoardInfoConfigFile wrote.
            if (!SetHardwareConfigFile(IniSetups.GetBoardInfoConfigFile(_canDevicePort, _canDevicePort.DriverId.ToString(), 50), _canDevicePort.Name))
            {
                return false;
            }

            // The route table sends nodes 0 to 254 to the refreshed port's handle.
            if (!SetRouteTableFile(IniSetups.GetRouteSetupConfigFile(_canDevicePort, _canDevicePort.DriverId.ToString())))
            {
                return false;
            }
            
            
            ret = _monitorbus.MonOpenConnection();
            _logger.DebugWithFormat("Return Value from MONOpenConnection was 0x{0}", ret);
            if (ret != 0)
            {
                _logger.ErrorWithFormat("Error opening CAN connection");
                return false;
            }

            // The baud rate is changed only once the connection is open.
            if (!ChangeBaudRate(baudRate))
            {
                return false;
            }

            if (ret == 0)
            {
                _state = ProtocolState.Connected;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes IniSetups.RouteTable as the section name, matching the section that
        /// GetRouteSetupConfigFile writes.
        /// </summary>
        internal bool SetRouteTableFile(string path)
        {
            var ret = _monitorbus.MonSetRouterSetupFile(path, IniSetups.RouteTable);
            _logger.DebugWithFormat("Return Value from MONSetRouterSetupFile was 0x{0}", ret);
            if (ret != 0)
            {
                _logger.ErrorWithFormat("Error setting Router setup file");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The region selects the INI section. The handle comes from the current port, so
        /// _canDevicePort must be set before this call.
        /// </summary>
        internal bool SetHardwareConfigFile(string path, string region)
        {
            var ret = _monitorbus.MonSetHardwareSetupFile(path, region, _canDevicePort.Handle);
            _logger.DebugWithFormat("Return Value from MonSetHardwareSetupFile was 0x{0}", ret);
            if (ret != 0)
            {
                _logger.ErrorWithFormat("Error setting Hardware setup file");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shuts down in order from measurement to connection to library, then disposes it. The
        /// state becomes Disconnected whatever those calls return.
        /// </summary>
        public void Dispose()
        {
            _logger.DebugWithFormat("Disposing Monitorbus!");
            _monitorbus.MonCloseMeasure();
            _monitorbus.MonCloseConnection();
            _monitorbus.MonShutDown();
            _monitorbus.Dispose();
            _state = ProtocolState.Disconnected;
        }

        internal ProtocolState State
        {
            get
            {
                return _state;
            }
        }

        /// <summary>
        /// A code of 1 throws as an error and 2 throws as a timeout; every other code counts as
        /// success. When the library reported a size, only that many bytes are copied, so a size of
        /// 12 gives a 12-byte array. A size of 0 wraps the whole buffer instead.
        /// </summary>
        private IDeviceProtocolMessage BuildInMessage(int canId, long ret, byte objectType, uint inMessageSize, byte[] inBufferMessage, string name)
        {
            if (ret == 1)
            {
                _logger.ErrorWithFormat("{2} for CAN ID {1} returned Error 0x{0}", ret.ToString("x"), canId, name);
                throw new Exception($"{name} returned error. See log for details.");
            } 
            if (ret == 2)
            {
                _logger.ErrorWithFormat("{2} for CAN ID {1} returned Timeout 0x{0}", ret.ToString("x"), canId, name);
                throw new Exception("SendRead timeout.");
            } 
            if (inMessageSize > 0)
            {
                var inMessage = new byte[Convert.ToInt32(inMessageSize)];
                Array.Copy(inBufferMessage, inMessage, inMessageSize);
                return new MonitorBusMessageWrapper(inMessage, objectType);
            }
            return new MonitorBusMessageWrapper(inBufferMessage, objectType);
        }

        /// <summary>
        /// The 1024-byte buffer length is passed both as capacity and by reference, so the library
        /// can write back the real response length. The lock covers only the native call.
        /// </summary>
        internal void SendRead(int deviceCanId, uint timeout, IDeviceProtocolMessage outMessage, out IDeviceProtocolMessage inMessage)
        {
            byte[] inBufferMessage;
            uint inMessageSize;
            long ret;
            lock (_communicationLock)
            {
                inBufferMessage = new byte[1024];
                inMessageSize = Convert.ToUInt32(inBufferMessage.Length);
                ret = _monitorbus.MonSendRead(deviceCanId, outMessage.Object, outMessage.Data, Convert.ToUInt32(outMessage.Data.Length), inBufferMessage, inMessageSize, ref inMessageSize, timeout);
            }
            inMessage = BuildInMessage(deviceCanId, ret, outMessage.Object, inMessageSize, inBufferMessage, "SendRead");
        }

        /// <summary>
        /// Same flow as SendRead, but goes through MonWriteWithResponse.
        /// </summary>
        internal void SendWriteWithResponse(int deviceCanId, uint timeout, IDeviceProtocolMessage outMessage, out IDeviceProtocolMessage inMessage, string name = null)
        {
            byte[] inBufferMessage;
            uint inMessageSize;
            long ret;
            lock (_communicationLock)
            {
                inBufferMessage = new byte[1024];
                inMessageSize = Convert.ToUInt32(inBufferMessage.Length);
                ret = _monitorbus.MonWriteWithResponse(deviceCanId, outMessage.Object, outMessage.Data, Convert.ToUInt32(outMessage.Data.Length), inBufferMessage, inMessageSize, ref inMessageSize, timeout);
            }
            inMessage = BuildInMessage(deviceCanId, ret, outMessage.Object, inMessageSize, inBufferMessage, "SendWriteWithResponse");
        }

        /// <summary>
        /// Posts the message without waiting for a reply. Only a return code of 1 throws; every
        /// other code is just logged.
        /// </summary>
        internal void SendWrite(int deviceCanId, uint timeout, IDeviceProtocolMessage outMessage, string name = null)
        {
            long ret;

            lock (_communicationLock)
            {
                ret = _monitorbus.MonPostMessage(deviceCanId, 0, outMessage.Object, outMessage.Data,
                    Convert.ToUInt32(outMessage.Data.Length));
            }
            _logger.DebugWithFormat("Return code for CANid{1} from PostMessage was 0x{0}", ret, deviceCanId);
            if (ret == 1)
            {
                _logger.ErrorWithFormat("PostMessage for CANid {1} returned Error 0x{0}", ret.ToString("x"), deviceCanId);
                throw new Exception($"PostMessage returned Error see log for details.");
            }
        }

        #endregion //Internals 
    }
}
