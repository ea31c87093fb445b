/*
 * Sets up the app's dependency graph in MvvmLight's SimpleIoc default container and exposes the
 * resolved view models and services to the Android UI. Initialize registers every service, the two
 * named device back ends with a combining factory on top, the view models and a navigation map
 * from page keys to activities. Most registrations are lazy: a type or factory is only recorded,
 * and an object is built on the first GetInstance for its type and key, then cached and returned
 * on later calls. The properties at the end resolve straight from that container, so Initialize
 * must have run before any of them is read.
 */
using Android.Content;
using WLCP.Common.Source.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using WLCP.Common.Source.Adapter.Connection;
using WLCP.Common.Source.Adapter.Device;
using WLCP.Common.Source.Adapter.Logger;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.Adapter.WifiConnection;
using WLCP.Common.Source.Helpers;
using WLCP.Common.Source.Helpers.Device;
using WLCP.Common.Source.Helpers.Utility;
using WLCP.Common.Source.Helpers.Utility.JSON;
using WLCP.Common.Source.Helpers.Utility.XML;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.Helpers.Views.Graphing;
using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Android.Adapter.Files;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Adapter.WifiConnection;
using WLCP.Android.Timers;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Files;
using WLCP.Adapter.Device.GARDEZO.FileTransfer;
using WLCP.Core.Helpers;
using WLCP.Core.Logger;
using WLCP.Core.Platform_features;
using WLCP.Core.Serialization;
using WLCP.Core.XmlParser;
using WLCP.Adapter.Device.Simulator;
using WLCP.Core.Timers;
using WLCP.Android.UI;
using WifiHandler = WLCP.Android.Adapter.WifiConnection.WifiHandler;
using FileTransferConnector = WLCP.Adapter.Device.GARDEZO.FileTransfer.FileTransferConnector;
using IParser = WLCP.Common.Source.Helpers.Utility.IParser;
using DeviceConnectionActivity = WLCP.Android.UI.DeviceConnectionActivity;

namespace WLCP.Android.Util
{
    /// <summary>
    /// One process-wide instance reached through Current; it holds no state of its own, since
    /// everything it returns lives in SimpleIoc.Default.
    /// </summary>
    public class ViewModelLocator
    {
        
        /// <summary>
        /// Set once by the static constructor, so every caller shares this one locator object.
        /// </summary>
        public static ViewModelLocator Current { get; }

        /// <summary>
        /// Passed only to the GARDEZO device factory below, not to the logger factory.
        /// </summary>
        private const bool DisplayDebugLog = true;
        
        /// <summary>
        /// Keys for the named registrations below: IDeviceFactory uses all three,
        /// IFileTransferConnector uses the first two. A resolve with a key that was never
        /// registered is not answered by the unnamed registration.
        /// </summary>
        private const string KeySimulation = "simulation";
        private const string KeyDevice = "device";
        private const string KeySwitcher = "switcher";

        static ViewModelLocator()
        {
            Current = new ViewModelLocator();
        }

        /// <summary>
        /// Runs once per process; a second run would register the same types and keys on
        /// SimpleIoc.Default again, and SimpleIoc rejects a second factory for a type and key it
        /// already holds. Order inside the method only matters for the navigation objects built
        /// eagerly at the end, because every lambda here runs at first resolve, after all
        /// registrations exist.
        /// </summary>
        public void Initialize(Context context)
        {
            // Makes the given Context resolvable by type, so a registered class whose constructor
            // takes a Context receives this same object.
            SimpleIoc.Default.Register(() => context);
            
            SimpleIoc.Default.Register<ISerializer, JsonSerializer>();
            SimpleIoc.Default.Register<IXmlParser, XmlParser>();
            SimpleIoc.Default.Register<IFileService, AndroidFileService>();
            SimpleIoc.Default.Register<IParser, Parser>();
            SimpleIoc.Default.Register<IAlarmLogTemplateService, AlarmLogTemplateService>();
            SimpleIoc.Default.Register<IPlatformFeatures, PlatformFeatures>();
            SimpleIoc.Default.Register<ILocalData, LocalData>();
            SimpleIoc.Default.Register<ISettings, Settings>();
            SimpleIoc.Default.Register<ITimerFactory, TimerFactory>();
            SimpleIoc.Default.Register<IChoiceConverter, ChoiceConverter>();
            SimpleIoc.Default.Register<IChoiceParameterFactory, ChoiceParameterFactory>();
            SimpleIoc.Default.Register<IEditChoiceViewModelFactory, EditChoiceViewModelFactory>();
            SimpleIoc.Default.Register<ITimeDifferenceParameterFactory, TimeDifferenceParameterFactory>();
            SimpleIoc.Default.Register<IEditDifferenceViewModelFactory, TimeDifferenceViewModelFactory>();
            SimpleIoc.Default.Register<IEditDateViewModelFactory, EditDateViewModelFactory>();
            SimpleIoc.Default.Register<IDateTimeParameterFactory, DateTimeParameterFactory>();
            SimpleIoc.Default.Register<IDateTimeConverter, DateTimeConverterImpl>();
            SimpleIoc.Default.Register<IArrayParameterFactory, ArrayParameterFactory>();
            // Both concrete string factories are registered under their own types so the lambda
            // below can resolve them; it then gives them to one ChooserStringParameterFactory,
            // which is what any IStringParameterFactory consumer receives.
            SimpleIoc.Default.Register<StringParameterFactory>();
            SimpleIoc.Default.Register<ByteStringParameterFactory>();
            SimpleIoc.Default.Register<IStringParameterFactory>(() => new ChooserStringParameterFactory(
                SimpleIoc.Default.GetInstance<StringParameterFactory>(),
                SimpleIoc.Default.GetInstance<ByteStringParameterFactory>()));
            SimpleIoc.Default.Register<IEditStringViewModelFactory, EditStringViewModelFactory>();
            SimpleIoc.Default.Register<IEditNumericViewModelFactory, EditNumericViewModelFactory>();
            SimpleIoc.Default.Register<IPercentageParameterFactory, PercentageParameterFactory>();
            SimpleIoc.Default.Register<IPercentageValueFactory, PercentageValueFactory>();
            SimpleIoc.Default.Register<INumericParameterFactory, NumericParameterFactory>();
            SimpleIoc.Default.Register<INumericConverter, NumericConverter>();
            SimpleIoc.Default.Register<IEditViewModelResolver, EditViewModelResolver>();
            SimpleIoc.Default.Register<IUiThreadInvoker, UiThreadInvoker>();
            SimpleIoc.Default.Register<ILoggerFactory, DebugLoggerFactory>();
            // Built from the captured context directly rather than by constructor injection.
            SimpleIoc.Default.Register<IWlcpDialogService>(() => new WlcpDialogService(context));
            SimpleIoc.Default.Register<IWifiConnector, WifiHandler>();
            SimpleIoc.Default.Register<IMessageChannel, TcpIpClient>();
            SimpleIoc.Default.Register<IDelayedAction, DelayedAction>();
            // The shared logger comes from the logger factory registered above, with the name
            // "default" and true as its second argument; DeviceConnector and the GARDEZO file
            // transfer connector both resolve this one instance.
            SimpleIoc.Default.Register<ILogger>(() =>SimpleIoc.Default.GetInstance<ILoggerFactory>().Create("default", true));
            // XmlParser here is this locator's property, so the parser is fetched from the
            // container when the lambda first runs, not when it is registered.
            SimpleIoc.Default.Register<IDeviceFactory>(() => new WLCP.Adapter.Device.Simulator.DeviceFactory(XmlParser), KeySimulation);
            // Takes the logger factory, the DisplayDebugLog flag, the container-resolved XmlParser
            // and Container, and null as its last argument. Resolving Container here is why the
            // IContainer registration must already exist at first resolve.
            SimpleIoc.Default.Register<IDeviceFactory>(
                () => new WLCP.Adapter.Device.GARDEZO.DeviceFactory(
                    SimpleIoc.Default.GetInstance<ILoggerFactory>(),
                    DisplayDebugLog,
                    XmlParser,
                    Container,null),
                KeyDevice);
            // Resolving the switcher builds both named factories, the real device and the
            // simulator, and hands both to SwitchingDeviceFactory, so the caller receives one
            // IDeviceFactory holding both back ends.
            SimpleIoc.Default.Register<IDeviceFactory>(() =>
            {
                var deviceFactory = SimpleIoc.Default.GetInstance<IDeviceFactory>(KeyDevice);
                var simulationFactory = SimpleIoc.Default.GetInstance<IDeviceFactory>(KeySimulation);
                return new SwitchingDeviceFactory(deviceFactory, simulationFactory);
            }, KeySwitcher);
            // The connector always gets the switcher, never the device or simulation factory
            // directly, together with the shared logger and the WifiHandler registered as
            // IWifiConnector.
            SimpleIoc.Default.Register<IDeviceConnector>(() =>
            {
                var factory = SimpleIoc.Default.GetInstance<IDeviceFactory>(KeySwitcher);
                var logger = SimpleIoc.Default.GetInstance<ILogger>();
                var wifi = SimpleIoc.Default.GetInstance<IWifiConnector>();
                return new DeviceConnector(factory, logger, wifi);
            });
            // The GARDEZO connector gets the shared logger and a new Platform object made at
            // resolve time; the simulator connector needs no arguments. Both use the same keys as
            // the device factories.
            SimpleIoc.Default.Register<IFileTransferConnector>(() => new FileTransferConnector(SimpleIoc.Default.GetInstance<ILogger>(),new GARDEZO.Platform.Platform()), KeyDevice);
            SimpleIoc.Default.Register<IFileTransferConnector>(() => new WLCP.Adapter.Device.Simulator.FileTransferConnector(), KeySimulation);
      
            // Both connectors and the settings are passed in, so the protocol factory holds the
            // device and the simulator back ends at once.
            SimpleIoc.Default.Register<IFileTransferProtocolFactory>(() =>
            {
                var connector = SimpleIoc.Default.GetInstance<IFileTransferConnector>(KeyDevice);
                var simulationConnector = SimpleIoc.Default.GetInstance<IFileTransferConnector>(KeySimulation);
                var settings = SimpleIoc.Default.GetInstance<ISettings>();
                return new FileTransferProtocolFactory(connector, simulationConnector, settings);
            });
            
            
            
            // Resolves to the cached IDeviceConnector, so IDeviceConnection and IDeviceConnector
            // consumers share one DeviceConnector object. This compiles only because
            // IDeviceConnector converts implicitly to IDeviceConnection.
            SimpleIoc.Default.Register<IDeviceConnection>(() => SimpleIoc.Default.GetInstance<IDeviceConnector>());
            SimpleIoc.Default.Register<IConverterCreator, ParameterTypeConverterCreator>();
            SimpleIoc.Default.Register<IStringProvider, StringProvider>();
            SimpleIoc.Default.Register<IOxyGrapherFactory, OxyGrapherFactory>();



            // View models are registered as concrete types; SimpleIoc builds each from the
            // constructor with the registered services at first resolve and then returns that same
            // instance.
            SimpleIoc.Default.Register<SplashViewModel>();
            SimpleIoc.Default.Register<DeviceConnectionViewModel>();
            SimpleIoc.Default.Register<StatusViewModel>();
            SimpleIoc.Default.Register<ParameterListViewModel>();
            SimpleIoc.Default.Register<ParamListViewModel2>();
            SimpleIoc.Default.Register<ParameterEditValueListViewModel>();
            SimpleIoc.Default.Register<ParameterEditDateViewModel>();
            SimpleIoc.Default.Register<ParameterEditDifferenceViewModel>();
            SimpleIoc.Default.Register<ParameterEditStringViewModel>();
            SimpleIoc.Default.Register<ParameterEditByteStringViewModel>();
            SimpleIoc.Default.Register<ParameterEditArrayViewModel>();
            SimpleIoc.Default.Register<ParameterEditNumericViewModel>();
            SimpleIoc.Default.Register<ParameterGraphViewModel>();
            SimpleIoc.Default.Register<AlarmLogViewModel>();
            SimpleIoc.Default.Register<AlarmParameterListViewModel>();
            SimpleIoc.Default.Register<ActiveAlarmsViewModel>();
            SimpleIoc.Default.Register<SideMenuViewModel>();
            SimpleIoc.Default.Register<MotorSpeedViewModel>();
            SimpleIoc.Default.Register<AboutViewModel>();
            SimpleIoc.Default.Register<LegalViewModel>();
            SimpleIoc.Default.Register<SettingsViewModel>();
            SimpleIoc.Default.Register<LCPBackupViewModel>();
            SimpleIoc.Default.Register<WizardViewModel>();
            SimpleIoc.Default.Register<LCPRestoreViewModel>();
            SimpleIoc.Default.Register<HelpViewModel>();
            // Resolved lazily by the GARDEZO device factory through the Container property. This
            // registration must stay inside Initialize so it exists before that factory is first
            // resolved.
            SimpleIoc.Default.Register<IContainer, WLCP.Common.Source.Helpers.Container>();

            // Unlike the lazy registrations above, the navigation service is built and configured
            // now. Each page key's ToString() name is mapped to the activity type opened for it;
            // LcpRestore maps to ParameterListActivity, the same activity as ParameterList.
            var nav = new WlcpAndroidNavigationService();
            nav.Configure(WlcpNavigationService.PageKeys.Splash.ToString(), typeof(SplashActivity));
            nav.Configure(WlcpNavigationService.PageKeys.Legal.ToString(), typeof(LegalActivity));
            nav.Configure(WlcpNavigationService.PageKeys.Status.ToString(), typeof(StatusActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ParameterList.ToString(), typeof(ParameterListActivity));
            nav.Configure(WlcpNavigationService.PageKeys.AlarmLog.ToString(), typeof(AlarmLogActivity));
            nav.Configure(WlcpNavigationService.PageKeys.AlarmDetails.ToString(), typeof(AlarmDetailsActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ActiveAlarms.ToString(), typeof(ActiveAlarmsActivity));
            nav.Configure(WlcpNavigationService.PageKeys.DeviceConnection.ToString(), typeof(DeviceConnectionActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ParameterEditValueList.ToString(), typeof(ParameterEditValueListActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ParameterEditValueString.ToString(), typeof(ParameterEditStringActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ParameterEditValueByteString.ToString(), typeof(ParameterEditByteStringActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ParameterEditValueNumeric.ToString(), typeof(ParameterEditNumericActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ParameterEditValueDateTime.ToString(), typeof(ParameterEditDateTimeActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ParameterEditValueTimeDifference.ToString(), typeof(ParameterEditTimeDifferenceActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ParameterEditValueArray.ToString(), typeof(ParameterEditArrayActivity));
            nav.Configure(WlcpNavigationService.PageKeys.ParameterGraph.ToString(), typeof(GraphActivity));
            nav.Configure(WlcpNavigationService.PageKeys.MotorSpeed.ToString(), typeof(HandOnModeActivity));
            nav.Configure(WlcpNavigationService.PageKeys.About.ToString(), typeof(AboutActivity));
            nav.Configure(WlcpNavigationService.PageKeys.Settings.ToString(), typeof(SettingsActivity));
            nav.Configure(WlcpNavigationService.PageKeys.LcpBackup.ToString(), typeof(LCPCopyActivity));
            nav.Configure(WlcpNavigationService.PageKeys.Wizard.ToString(), typeof(WizardActivity));
            nav.Configure(WlcpNavigationService.PageKeys.LcpRestore.ToString(), typeof(ParameterListActivity));
            nav.Configure(WlcpNavigationService.PageKeys.Help.ToString(), typeof(HelpActivity));
            // The MvvmLight service is wrapped in WlcpNavigationService, and the lambdas below
            // return these two already-built objects, so every resolve of either interface yields
            // the same configured instance.
            var wlcpNav = new WlcpNavigationService(nav);
            SimpleIoc.Default.Register<IWlcpNavigation>(() => wlcpNav);
            SimpleIoc.Default.Register<GalaSoft.MvvmLight.Views.INavigationService>(() => nav);
        }

        /// <summary>
        /// Each property resolves on every read, but SimpleIoc caches default instances, so
        /// repeated reads return the same view model. Reading any property before Initialize fails,
        /// because nothing is registered yet.
        /// </summary>
        public SplashViewModel Splash => SimpleIoc.Default.GetInstance<SplashViewModel>();
        public StatusViewModel Status => SimpleIoc.Default.GetInstance<StatusViewModel>();
        public ParameterListViewModel ParamList => SimpleIoc.Default.GetInstance<ParameterListViewModel>();
        /// <summary>
        /// Resolves ParamListViewModel2 but returns it typed as ParameterListViewModel, which
        /// compiles because the former converts implicitly to the latter; it is a different
        /// instance from the one returned by ParamList.
        /// </summary>
        public ParameterListViewModel Param1List => SimpleIoc.Default.GetInstance<ParamListViewModel2>();
        public ParameterEditValueListViewModel ParamValueList => SimpleIoc.Default.GetInstance<ParameterEditValueListViewModel>();
        
        public AlarmLogViewModel AlarmLog => SimpleIoc.Default.GetInstance<AlarmLogViewModel>();
        public AlarmParameterListViewModel AlarmDetails => SimpleIoc.Default.GetInstance<AlarmParameterListViewModel>();
        public ActiveAlarmsViewModel ActiveAlarms => SimpleIoc.Default.GetInstance<ActiveAlarmsViewModel>();
     

        public MotorSpeedViewModel MotorSpeed => SimpleIoc.Default.GetInstance<MotorSpeedViewModel>();
        public DeviceConnectionViewModel DeviceConnection => SimpleIoc.Default.GetInstance<DeviceConnectionViewModel>();
        public SideMenuViewModel SideMenu => SimpleIoc.Default.GetInstance<SideMenuViewModel>();

        public ParameterEditStringViewModel StringParameter => SimpleIoc.Default.GetInstance<ParameterEditStringViewModel>();
        public ParameterGraphViewModel GraphParameter => SimpleIoc.Default.GetInstance<ParameterGraphViewModel>();
        public ParameterEditNumericViewModel NumericParameter => SimpleIoc.Default.GetInstance<ParameterEditNumericViewModel>();
        public ParameterEditDateViewModel DateParameter => SimpleIoc.Default.GetInstance<ParameterEditDateViewModel>();
        public ParameterEditDifferenceViewModel TimeDifferenceParameter => SimpleIoc.Default.GetInstance<ParameterEditDifferenceViewModel>();
        public ParameterEditByteStringViewModel ByteStringParameter => SimpleIoc.Default.GetInstance<ParameterEditByteStringViewModel>();
        public ParameterEditArrayViewModel ArrayParameter => SimpleIoc.Default.GetInstance<ParameterEditArrayViewModel>();
        
        public AboutViewModel About => SimpleIoc.Default.GetInstance<AboutViewModel>();
        public LegalViewModel Legal => SimpleIoc.Default.GetInstance<LegalViewModel>();
        
        /// <summary>
        /// Resolves the same cached ParameterListViewModel as ParamList, so both properties return
        /// one object.
        /// </summary>
        public ParameterListViewModel DeviceParameterList => SimpleIoc.Default.GetInstance<ParameterListViewModel>();

        public ILocalData LocalData => SimpleIoc.Default.GetInstance<ILocalData>();
        public SettingsViewModel SettingsVm => SimpleIoc.Default.GetInstance<SettingsViewModel>();
        public LCPBackupViewModel LCPBackupVm => SimpleIoc.Default.GetInstance<LCPBackupViewModel>();
        public LCPRestoreViewModel LCPRestoreVm => SimpleIoc.Default.GetInstance<LCPRestoreViewModel>();
        public WizardViewModel WizardVm => SimpleIoc.Default.GetInstance<WizardViewModel>();
        public HelpViewModel HelpVm => SimpleIoc.Default.GetInstance<HelpViewModel>();

        /// <summary>
        /// Returns the configured navigation service registered at the end of Initialize, the one
        /// wrapped by the IWlcpNavigation registration.
        /// </summary>
        public GalaSoft.MvvmLight.Views.INavigationService Navigation => SimpleIoc.Default.GetInstance<GalaSoft.MvvmLight.Views.INavigationService>();
        public ILoggerFactory LoggerFactory => SimpleIoc.Default.GetInstance<ILoggerFactory>();
        /// <summary>
        /// Also read inside the device factory lambdas, which reach the container through this
        /// locator instead of resolving the parser themselves.
        /// </summary>
        public IXmlParser XmlParser => SimpleIoc.Default.GetInstance<IXmlParser>();
        /// <summary>
        /// Read by the GARDEZO device factory lambda, so that factory can only be resolved after
        /// the IContainer registration has been made in Initialize.
        /// </summary>
        public IContainer Container => SimpleIoc.Default.GetInstance<IContainer>();
        public IAlarmLogTemplateService AlarmLogTemplateService => SimpleIoc.Default.GetInstance<IAlarmLogTemplateService>();
    }
}
