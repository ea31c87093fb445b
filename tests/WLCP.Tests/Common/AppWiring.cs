using System.IO;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using WLCP.Common.Source.Adapter.Connection;
using WLCP.Common.Source.Adapter.Device;
using WLCP.Common.Source.Adapter.Logger;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.Adapter.WifiConnection;
using WLCP.Common.Source.Helpers.Utility;
using WLCP.Common.Source.Helpers.Utility.JSON;
using WLCP.Common.Source.Helpers.Utility.XML;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Helpers;
using WLCP.Core.Logger;
using WLCP.Core.Platform_features;
using WLCP.Core.Serialization;
using WLCP.Core.Timers;
using WLCP.Core.XmlParser;
using WLCP.Tests.Common.Fakes;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// The app's wiring as 002's ViewModelLocator.Initialize makes it, in a container of its own,
    /// with only the Android-side services replaced by the fakes beside this file. Each later part
    /// adds its registrations in its own AppWiring.*.cs file through the partial methods.
    /// </summary>
    public partial class AppWiring
    {
        private const string KeySimulation = "simulation";
        private const string KeyDevice = "device";
        private const string KeySwitcher = "switcher";

        public AppWiring()
        {
            DataDirectory = Path.Combine(Path.GetTempPath(), "wlcp-tests", Path.GetRandomFileName());
            Directory.CreateDirectory(DataDirectory);
            var ioc = Ioc = new SimpleIoc();

            // Android-side services.
            ioc.Register<ILocalData>(() => new FakeLocalData(Path.Combine(DataDirectory, "preferences.json")));
            ioc.Register<IPlatformFeatures>(() => new FakePlatformFeatures(ioc.GetInstance<ISettings>(), () => ioc.GetInstance<SettingsViewModel>()));
            ioc.Register<ITimerFactory, FakeTimerFactory>();
            ioc.Register<IUiThreadInvoker, FakeUiThreadInvoker>();
            ioc.Register<IWlcpDialogService, FakeDialogService>();
            ioc.Register<IWifiConnector, FakeWifiConnector>();
            ioc.Register<INavigationService, FakeNavigationService>();

            // The app's own services, as the locator registers them.
            ioc.Register<ISerializer, JsonSerializer>();
            ioc.Register<IXmlParser, XmlParser>();
            ioc.Register<IParser, Parser>();
            ioc.Register<ISettings, Settings>();
            ioc.Register<ILoggerFactory, DebugLoggerFactory>();
            ioc.Register<IDelayedAction, DelayedAction>();
            ioc.Register<ILogger>(() => ioc.GetInstance<ILoggerFactory>().Create("default", true));
            ioc.Register<IDeviceFactory>(() => new WLCP.Adapter.Device.Simulator.DeviceFactory(ioc.GetInstance<IXmlParser>()), KeySimulation);
            ioc.Register<IDeviceFactory>(() => new WLCP.Adapter.Device.GARDEZO.DeviceFactory(
                ioc.GetInstance<ILoggerFactory>(), true, ioc.GetInstance<IXmlParser>(), ioc.GetInstance<IContainer>(), null), KeyDevice);
            ioc.Register<IDeviceFactory>(() => new SwitchingDeviceFactory(
                ioc.GetInstance<IDeviceFactory>(KeyDevice), ioc.GetInstance<IDeviceFactory>(KeySimulation)), KeySwitcher);
            ioc.Register<IDeviceConnector>(() => new DeviceConnector(
                ioc.GetInstance<IDeviceFactory>(KeySwitcher), ioc.GetInstance<ILogger>(), ioc.GetInstance<IWifiConnector>()));
            ioc.Register<IFileTransferConnector>(() => new WLCP.Adapter.Device.GARDEZO.FileTransfer.FileTransferConnector(
                ioc.GetInstance<ILogger>(), new GARDEZO.Platform.Platform()), KeyDevice);
            ioc.Register<IFileTransferConnector>(() => new WLCP.Adapter.Device.Simulator.FileTransferConnector(), KeySimulation);
            ioc.Register<IFileTransferProtocolFactory>(() => new FileTransferProtocolFactory(
                ioc.GetInstance<IFileTransferConnector>(KeyDevice), ioc.GetInstance<IFileTransferConnector>(KeySimulation), ioc.GetInstance<ISettings>()));
            ioc.Register<IDeviceConnection>(() => ioc.GetInstance<IDeviceConnector>());
            ioc.Register<IStringProvider, StringProvider>();
            ioc.Register<IContainer, WLCP.Common.Source.Helpers.Container>();
            ioc.Register<IWlcpNavigation>(() => new WlcpNavigationService(ioc.GetInstance<INavigationService>()));

            ioc.Register<SplashViewModel>();
            ioc.Register<DeviceConnectionViewModel>();
            ioc.Register<MotorSpeedViewModel>();
            ioc.Register<AboutViewModel>();
            ioc.Register<LegalViewModel>();
            ioc.Register<SettingsViewModel>();

            RegisterStatusPart();
            RegisterEditingPart();
            RegisterLcpPart();
        }

        /// <summary>
        /// Status, side menu and alarms (part 2).
        /// </summary>
        partial void RegisterStatusPart();

        /// <summary>
        /// Parameter lists, editing and graph (part 3).
        /// </summary>
        partial void RegisterEditingPart();

        /// <summary>
        /// LCP copy, wizard and help (part 4).
        /// </summary>
        partial void RegisterLcpPart();

        public SimpleIoc Ioc { get; }

        /// <summary>
        /// Folder of this wiring's stored data (the phone's preferences file).
        /// </summary>
        public string DataDirectory { get; }

        public FakePlatformFeatures PlatformFeatures => (FakePlatformFeatures)Get<IPlatformFeatures>();

        public FakeTimerFactory Timers => (FakeTimerFactory)Get<ITimerFactory>();

        public FakeDialogService Dialogs => (FakeDialogService)Get<IWlcpDialogService>();

        public FakeWifiConnector Wifi => (FakeWifiConnector)Get<IWifiConnector>();

        public FakeNavigationService Navigation => (FakeNavigationService)Get<INavigationService>();

        public T Get<T>() => Ioc.GetInstance<T>();

        public ISettings Settings => Get<ISettings>();

        public IDeviceConnector Connector => Get<IDeviceConnector>();
    }
}
