/*
 * Opens drive connections through a single IoC device factory and hands each resulting IDrive to a
 * subclass, which turns it into the device type its API version exposes. Init builds the factory.
 * The connect overloads translate the API transport layer into the IoC layer before calling the
 * factory. DisposeDevice and Dispose send teardown back to that same factory. The factory is
 * stored twice, as connector and as discovery service, so both always refer to the instance
 * created by the latest Init.
 */
using System;
using System.Collections.Generic;
using GARDEZO.API.Common;
using GARDEZO.Core.Common.Communication;
using GARDEZO.Core.Common.Info;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Drive;
using GARDEZO.Core.Platform;
using GARDEZO.IoC.DeviceConnector.Core;
using LayerEnum = GARDEZO.IoC.DeviceConnector.TransportLayer;

namespace GARDEZO.API
{
    /// <summary>
    ///     Connects to devices and wraps them into the API specific device type.
    /// </summary>
    public abstract class DeviceConnector<TDevice>
    {
        /// <summary>
        /// Created by Init; every connect, adapter query and dispose call goes through it.
        /// </summary>
        private IDeviceFactory _connector;
        private IDeviceDiscovery _discovery;

        /// <summary>
        /// Lets each subclass release a device it built; the subclass chooses which object it
        /// passes to the factory.
        /// </summary>
        protected abstract void DisposeDrive(IDeviceFactory factory, TDevice original);

        /// <summary>
        /// Applied to every IDrive the factory returns, before it reaches the caller.
        /// </summary>
        protected abstract TDevice CreateDrive(IDrive original);

        internal DeviceConnector()
        {
            // Runs with all defaults, so a new connector is usable at once with LoggerMock and
            // UserInfoMock.
            Init();
        }

        public void Init(ILoggerFactory loggerFactory = null, IUserInfoProvider userInfoProvider = null, IPlatform platform = null)
        {
            // Calling Init again disposes the previous factory before replacing it, which lets
            // callers swap the logger, user info or platform.
            if (_connector != null)
            {
                _connector.Dispose();
            }

            // Null logger and user-info arguments fall back to LoggerMock and UserInfoMock, while
            // the platform is passed on as given, even when null.
            var factory = new IoC.DeviceConnector.DeviceFactory(loggerFactory ?? new LoggerMock(), userInfoProvider ?? new UserInfoMock(), platform, null);
            _discovery = factory;
            _connector = factory;
        }

        public TDevice ConnectToDevice(IDataLink datalink, TransportLayer layer = TransportLayer.HmiOverTcp, IProtocolSettings protocolSettings = null)
        {
            LayerEnum transportLayer;
            switch (layer)
            {
                case TransportLayer.FcOverSerial:
                    transportLayer = LayerEnum.FcOverSerial;
                    break;
                case TransportLayer.HmiOverTcp:
                    transportLayer = LayerEnum.HmiOverTcp;
                    break;
                case TransportLayer.HmiOverUdp:
                    transportLayer = LayerEnum.HmiOverUdp;
                    break;
                case TransportLayer.HmiOverSerial:
                    transportLayer = LayerEnum.HmiOverSerial;
                    break;
                case TransportLayer.SLoadOverSerial:
                    transportLayer = LayerEnum.SLoadOverSerial;
                    break;
                default:
                    // Layers not listed above, such as FcOverTcp or DdcpOverTcp, throw
                    // ArgumentOutOfRangeException here, while the other overloads throw
                    // KeyNotFoundException for a layer they do not accept.
                    throw new ArgumentOutOfRangeException(nameof(layer), layer, null);
            }

            return CreateDrive(_connector.ConnectToDrive(datalink, transportLayer, protocolSettings));
        }

        public TDevice ConnectToDevice(string ipAddress, TransportLayer layer = TransportLayer.HmiOverTcp, int portIn = 0, int portOut = 0, int baudRate = 0, bool ping = true, IProtocolSettings protocolSettings = null)
        {
            // Accepts only these four network layers, so a serial layer such as HmiOverSerial is
            // rejected; every case passes the same ports, baud rate, ping flag and settings, and
            // only the layer value differs.
            switch (layer)
            {
                case TransportLayer.HmiOverTcp:
                    return CreateDrive(_connector.ConnectToDrive(ipAddress, LayerEnum.HmiOverTcp, portIn, portOut, baudRate, null, ping, protocolSettings));
                case TransportLayer.FcOverTcp:
                    return CreateDrive(_connector.ConnectToDrive(ipAddress, LayerEnum.FcOverTcp, portIn, portOut, baudRate, null, ping, protocolSettings));
                case TransportLayer.DdcpOverTcp:
                    return CreateDrive(_connector.ConnectToDrive(ipAddress, LayerEnum.DdcpOverTcp, portIn, portOut, baudRate, null, ping, protocolSettings));
                case TransportLayer.HmiOverUdp:
                    return CreateDrive(_connector.ConnectToDrive(ipAddress, LayerEnum.HmiOverUdp, portIn, portOut, baudRate, null, ping, protocolSettings));
                default:
                    throw new KeyNotFoundException("layer");
            }
        }

        public TDevice ConnectToDevice(string serialPort, int baudRate, TransportLayer layer = TransportLayer.HmiOverSerial, IProtocolSettings protocolSettings = null)
        {
            // Accepts only the three serial layers; HmiOverTcp passed here, for example, throws
            // KeyNotFoundException.
            switch (layer)
            {
                case TransportLayer.FcOverSerial:
                    return CreateDrive(_connector.ConnectToDrive(serialPort, baudRate, LayerEnum.FcOverSerial, protocolSettings));
                case TransportLayer.HmiOverSerial:
                    return CreateDrive(_connector.ConnectToDrive(serialPort, baudRate, LayerEnum.HmiOverSerial, protocolSettings));
                case TransportLayer.SLoadOverSerial:
                    return CreateDrive(_connector.ConnectToDrive(serialPort, baudRate, LayerEnum.SLoadOverSerial, protocolSettings));
                default:
                    throw new KeyNotFoundException("layer");
            }
        }

        /// <summary>
        /// CAN connections take no transport layer; the device is chosen by its CAN id on the given
        /// adapter.
        /// </summary>
        public TDevice ConnectToDevice(ICanAdapter adapter, int deviceCanId, int baudRate = 0, IProtocolSettings protocolSettings = null)
        {
            return CreateDrive(_connector.ConnectToDrive(adapter, deviceCanId, baudRate, protocolSettings));
        }

        public IList<ICanAdapter> GetAvailableCanAdapters()
        {
            return _connector.GetAvailableCanAdapters();
        }

        public void DisposeDevice(TDevice device)
        {
            DisposeDrive(_connector, device);
        }

        /// <summary>
        /// The timeout is forwarded unchanged; the parameterless-timeout overload below always
        /// sends 0.
        /// </summary>
        public IList<IDiscoveryResult> Discover(int timeout = 0, params MediaType[] medias)
        {
            return _discovery.Discover(timeout, medias);
        }

        public IList<IDiscoveryResult> Discover(params MediaType[] medias)
        {
            return Discover(0, medias);
        }

        public void Dispose()
        {
            _connector.Dispose();
        }
    }
}
