/*
 * Keeps one shared native bus driver per adapter driver id and tracks which CAN node ids are
 * registered on each adapter handle of that driver. AddInstance creates and initialises the driver
 * on first use and registers the node. DisposeInstance unregisters the node and disposes the
 * driver once no handles remain. Every send, state and baud-rate call resolves the driver through
 * GetInstance, which rejects unregistered nodes, so a node must be added before use and fails
 * after disposal. GetAvailableAdapters and GetActiveDevices each build a temporary driver from the
 * current factory instead.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Communication.MonitorBus.Configuration;
using GARDEZO.Communication.MonitorBus.Interfaces;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.HMI;

namespace GARDEZO.Communication.MonitorBus
{
    public static class CanAdapterProvider
    {
        /// <summary>
        /// Keyed by ICanAdapter.DriverId; each map holds one wrapper shared by all handles and
        /// nodes on that driver.
        /// </summary>
        private static readonly Dictionary<int, MonitorBusHandleMap> _instances = new Dictionary<int, MonitorBusHandleMap>();

        /// <summary>
        /// Replaced through SetMonitorBusFactory; only wrappers created afterwards come from the
        /// new factory, and registered drivers keep theirs.
        /// </summary>
        private static IMonitorBusFactory _factory = new NativeMonbusFactory();

        internal static Dictionary<int, MonitorBusHandleMap> Instances
        {
            get { return _instances; }
        }

        /// <summary>
        /// Looks up by driver id, then by handle. An unknown driver id throws KeyNotFoundException
        /// from the dictionary, and a known handle without this node throws
        /// InvalidOperationException.
        /// </summary>
        private static MonitorBusWrapper GetInstance(ICanAdapter port, int canNodeId)
        {
            if (!_instances[port.DriverId][port.Handle].Contains(canNodeId))
            {
                throw new InvalidOperationException(string.Format("Device with CANid {0} has been disposed", canNodeId));
            }
            return _instances[port.DriverId].MonitorBusInstance;
        }

        internal static void DisposeInstance(ICanAdapter port, int canNodeId)
        {
            if (_instances.ContainsKey(port.DriverId))
            {
                _instances[port.DriverId].RemoveCanNode(port.Handle, canNodeId);
                // The driver is disposed and forgotten only when the map reports no handles left,
                // so a later AddInstance initialises a fresh one.
                if (_instances[port.DriverId].HandleCount == 0)
                {
                    _instances[port.DriverId].MonitorBusInstance.Dispose();
                    _instances.Remove(port.DriverId);
                }
            }
        }

        internal static void AddInstance(ICanAdapter port, int canNodeId, uint baudRate, ILogger logger)
        {
            if (!_instances.ContainsKey(port.DriverId))
            {
                var handleMap = new MonitorBusHandleMap(port.DriverId, new MonitorBusWrapper(logger, _factory.GetInstance(logger)));
                // The map is stored only when the new driver initialises with the requested rate
                // on this port.
                if (handleMap.MonitorBusInstance.Initialize(baudRate, port))
                {
                    _instances.Add(port.DriverId, handleMap);
                }
            }
            // Runs for both new and existing drivers; a further node on an already registered
            // driver reuses its bus, and baudRate is not applied in that case.
            _instances[port.DriverId].AddCanNode(port.Handle, canNodeId);
        }

        internal static void ChangeBaudRate(ICanAdapter port, int canNodeId, uint newBaudRate, ILogger logger)
        {
            var instance = GetInstance(port, canNodeId);
            // Nodes on one handle share the rate. With several nodes, asking for the current rate
            // does nothing and anything else throws. Example: two nodes at 50 and a request for 50
            // passes, while a request for 125 throws. A single node gets the change applied.
            if (_instances[port.DriverId][port.Handle].Count > 1)
            {
                if (instance.CurrentBaudRate != newBaudRate)
                {
                    throw new InvalidOperationException("Cannot change baudRate of the Bus when there are more than 1 active CAN devices");
                }
            }
            else
            {
                instance.ChangeBaudRate(newBaudRate);
            }
        }

        internal static ProtocolState GetState(ICanAdapter port, int canNodeId, ILogger logger)
        {
            return GetInstance(port, canNodeId).State;
        }

        internal static void SendRead(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage,
                           out IDeviceProtocolMessage inMessage, ILogger logger)
        {
            GetInstance(port, canNodeId).SendRead(canNodeId, timeout, outMessage, out inMessage);
        }

        internal static void SendWriteWithResponse(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage,
                                        out IDeviceProtocolMessage inMessage, ILogger logger)
        {
            GetInstance(port, canNodeId).SendWriteWithResponse(canNodeId, timeout, outMessage, out inMessage);
        }

        internal static void SendWrite(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage, ILogger logger)
        {
            GetInstance(port, canNodeId).SendWrite(canNodeId, timeout, outMessage);
        }

        internal static void SetMonitorBusFactory(IMonitorBusFactory factory)
        {
            _factory = factory;
        }

        public static IList<ICanAdapter> GetAvailableAdapters(ILogger logger)
        {
            List<ICanAdapter> availablePorts = new List<ICanAdapter>();
            // Scanning is skipped while any driver is registered, so callers get an empty list
            // rather than the adapters in use.
            if (_instances.Count != 0)
            {
                return availablePorts; // if already connected then skip scan
            }
            var monitorBus = new MonitorBusWrapper(logger, _factory.GetInstance(logger));

            if (!monitorBus.Initialize())
            {
                return availablePorts;
            }

            var ports = monitorBus.GetCanAdapters();

            if (ports.Count > 0)
            {
                availablePorts.AddRange(ports.ToArray());
            }

            monitorBus.Dispose();

            return availablePorts;
        }

        /// <summary>
        /// Returns null when the driver fails to initialise; the temporary driver is disposed
        /// before returning.
        /// </summary>
        public static IList<int> GetActiveDevices(ICanAdapter port, int timeout, ILogger logger)
        {
            IList<int> devices = null;
            var monitorBus = new MonitorBusWrapper(logger, _factory.GetInstance(logger));
            if (monitorBus.Initialize())
            {
                monitorBus.GetCanAdapters();
                devices = monitorBus.GetActiveDevices(port, timeout, logger);
            }
            monitorBus.Dispose();
            return devices;
        }
    }
}
