using GARDEZO.Core.Common.Communication;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Device;
using GARDEZO.Core.Drive;
using System;
using System.Collections.Generic;

namespace GARDEZO.IoC.DeviceConnector.Core
{
    /// <summary>
    /// Frequency converter/drive connections
    /// </summary>
    public interface IDeviceFactory : IDisposable
    {
        /// <summary>
        /// Connect to drive using specified protocol
        /// </summary>
        /// <param name="datalink">Datalink</param>
        /// <param name="layer">Transport layer and protocol</param>
        /// <param name="protocolSettings">Optional protocol settings</param>
        /// <returns>Connected drive</returns>
        IDrive ConnectToDrive(IDataLink datalink, 
                              TransportLayer layer, 
                              IProtocolSettings protocolSettings = null);

        /// <summary>
        /// Connect to drive using specified protocol
        /// </summary>
        /// <param name="ipAddress">IP address/host name</param>
        /// <param name="layer">Transport layer and protocol</param>
        /// <param name="portIn">UDP port in (0 for default)</param>
        /// <param name="portOut">UDP port out (0 for default)</param>
        /// <param name="baudRate">Communication port speed</param>
        /// <param name="dataLink">Data link instance (mocked up)</param>
        /// <param name="protocolSettings">Optional protocol settings</param>
        /// <returns>Connected drive</returns>
        IDrive ConnectToDrive(string ipAddress,
                              TransportLayer layer = TransportLayer.HmiOverTcp,
                              int portIn = 0, int portOut = 0,
                              int baudRate = 0, 
                              IDataLink dataLink = null, 
                              bool ping = true, 
                              IProtocolSettings protocolSettings = null);

        /// <summary>
        /// Connect to drive using specified protocol
        /// </summary>
        /// <param name="comPort">COM port</param>
        /// <param name="baudRate">Communication port speed</param>
        /// <param name="layer">Transport layer and protocol</param>
        /// <param name="protocolSettings">Optional protocol settings</param>
        /// <returns>Connected drive</returns>
        IDrive ConnectToDrive(string comPort,
                              int baudRate,
                              TransportLayer layer = TransportLayer.HmiOverSerial,
                              IProtocolSettings protocolSettings = null);

        /// <summary>
        /// Connect to drive using specified protocol
        /// </summary>
        /// <param name="port">Canbus interface</param>
        /// <param name="deviceCanId">CAN ID of device</param>
        /// <param name="baudRate">Communication port speed</param>
        /// <param name="protocolSettings">Optional protocol settings</param>
        /// <returns>Connected drive</returns>
        IDrive ConnectToDrive(ICanAdapter port, int deviceCanId, int baudRate= 0, IProtocolSettings protocolSettings=null);

        /// <summary>
        /// Query connected CAN adapters
        /// </summary>
        /// <returns>CAN adapters</returns>
        IList<ICanAdapter> GetAvailableCanAdapters();

        /// <summary>
        /// Explicitly dispose the resources of the device
        /// </summary>
        /// <param name="device">The device to be disposed</param>
        void Dispose(IDevice device);
    }
}
