/*
 * Builds and releases device connections over one shared, statically initialised connector. The
 * constructor sets up the connector once, passing it a logger adapter and the user info provider
 * it keeps, so the constructor must run before any device is created. CreateAsync connects to an
 * address over DDCP on TCP and wraps the connection, with its own logger, in a VLT.Device.
 * DisposeAsync hands that device's connection back to the connector. DeviceLanguage reads and
 * writes the provider shared with the connector.
 */
using GARDEZO.API;
using GARDEZO.API.Common;
using GARDEZO.Core.Platform;
using WLCP.Adapter.Device.GARDEZO.Core;
using WLCP.Core.Device;
using WLCP.Core.Helpers;
using WLCP.Core.Logger;
using WLCP.Core.XmlParser;
using System.Threading.Tasks;

namespace WLCP.Adapter.Device.GARDEZO
{
    public class DeviceFactory : IDeviceFactory
    {
        private readonly ILoggerFactory _loggerFactory;
        private readonly ILogger _logger;
        private readonly IXmlParser _xmlParser;
        private readonly IContainer _container;
        private readonly bool _debugLoggingEnabled;
        private readonly UserInfoProvider _userInfoProvider;

        public DeviceFactory(ILoggerFactory loggerFactory, bool debugLoggingEnabled, IXmlParser parser, IContainer container, IPlatform platform = null)
        {
            _loggerFactory = loggerFactory;
            _logger = _loggerFactory.Create("DeviceFactory", debugLoggingEnabled);
            _xmlParser = parser;
            _debugLoggingEnabled = debugLoggingEnabled;
            // The connector keeps this instance, so later changes through DeviceLanguage reach it
            // without calling Init again.
            _userInfoProvider = new UserInfoProvider
            {
                ProtocolDebugLoggingEnabled = debugLoggingEnabled,
                LanguageNumber = -1,
            };

            _container = container;

            API1.DeviceConnector.Init(new Logger.LoggerFactoryAdapter(loggerFactory), _userInfoProvider, platform);
        }

        public Language DeviceLanguage
        {
            // Until a language is set, this returns the initial -1 cast to Language.
            get => (Language)_userInfoProvider.LanguageNumber;
            set => _userInfoProvider.LanguageNumber = (short) value;
        }

        public async Task<IDevice> CreateAsync(string address = "10.0.0.1")
        {
            // LongRunning asks the scheduler for a dedicated thread, so the blocking connect does
            // not hold a thread-pool worker.
            return await Task.Factory.StartNew<IDevice>(() =>
            {
                return new VLT.Device(API1.DeviceConnector.ConnectToDevice(address, TransportLayer.DdcpOverTcp, 0, 0, 0, false,
                    new ProtocolSettings(30000u, 10000u, 200u, 5, 1u, 10u, 512u, 512u, 32u)),
                    _loggerFactory.Create($"FC302({address})", _debugLoggingEnabled), _xmlParser, _container);
            }, TaskCreationOptions.LongRunning);
        }

        public async Task DisposeAsync(IDevice device)
        {
            await Task.Run(() =>
            {
                // A null device is ignored, but a device that does not implement
                // IDeviceWithConnection throws InvalidCastException inside the task.
                if (device != null) API1.DeviceConnector.DisposeDevice(((IDeviceWithConnection)device).Connection);
            });
        }
    }
}
