using System;
using System.IO;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Connection;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Device;
using WLCP.Tests.Common.Fakes;
using Xunit;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// The first screens' jobs through the app's wiring: splash, legal terms, device connection
    /// (demo and real drive), settings, about and hand-on speed.
    /// </summary>
    public class FirstScreensTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        private readonly AppWiring _app = new AppWiring();

        private static async Task<T> Within<T>(Task<T> task)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(Timeout)));
            return await task;
        }

        [Fact]
        public async Task SplashShowsTheLegalTermsUntilTheyAreAcceptedThenTheDeviceConnection()
        {
            _app.PlatformFeatures.PhoneLanguage = "de_DE";

            await _app.Get<SplashViewModel>().ResumeAsync();
            Assert.Equal("de_DE", _app.Get<SettingsViewModel>().DeviceLanguage);
            Assert.Equal("Legal", _app.Navigation.CurrentPageKey);

            var legal = _app.Get<LegalViewModel>();
            Assert.Contains("<html>", legal.LegalText);
            legal.AcceptCommand.Execute(null);
            Assert.Equal("DeviceConnection", _app.Navigation.CurrentPageKey);

            var restarted = new AppWiring();
            File.Copy(Path.Combine(_app.DataDirectory, "preferences.json"), Path.Combine(restarted.DataDirectory, "preferences.json"));
            await restarted.Get<SplashViewModel>().ResumeAsync();
            Assert.Equal("DeviceConnection", restarted.Navigation.CurrentPageKey);
        }

        [Fact]
        public async Task DemoConnectOpensTheStatusPageWithTheSimulatedDrive()
        {
            var connection = _app.Get<DeviceConnectionViewModel>();
            await connection.ResumeAsync();
            Assert.Equal("DRIVE-AP", connection.CurrentNetworkSsid);

            await connection.ConnectDemoModeAsync();

            Assert.Equal("Status", _app.Navigation.CurrentPageKey);
            Assert.IsType<WLCP.Adapter.Device.Simulator.Device>(_app.Connector.ConnectedDevice);
            Assert.Equal(DeviceStatus.Connected, _app.Connector.ConnectedDevice.Status);
            Assert.True(_app.Settings.IsDemoMode);
            Assert.False(connection.isConnectedToAccessPoint);
            Assert.False(connection.IsThinking);
        }

        [Fact]
        public async Task RealDriveConnectWhereNothingListensShowsTheConnectionError()
        {
            _app.Settings.DriveAddress = "127.0.0.3";
            var connection = _app.Get<DeviceConnectionViewModel>();
            connection.DeviceAddress = "192.168.1.1";

            connection.ConnectCommand.Execute(null);
            var error = await Within(_app.Dialogs.NextError);

            Assert.Equal(AppResources.DeviceConnection_ErrorTitle, error.Title);
            Assert.Equal(AppResources.DeviceConnection_ErrorMessage, error.Message);
            Assert.Null(_app.Connector.ConnectedDevice);
            Assert.Empty(_app.Navigation.Pages);
            Assert.False(_app.Settings.IsDemoMode);
        }

        [Fact]
        public async Task TheConnectionScreenFollowsTheWifiNetwork()
        {
            var connection = _app.Get<DeviceConnectionViewModel>();
            await connection.ResumeAsync();

            _app.Wifi.ChangeNetwork("OTHER-AP");
            Assert.Equal("OTHER-AP", connection.CurrentNetworkSsid);

            await connection.PauseAsync();
            _app.Wifi.ChangeNetwork(null);
            Assert.Equal("OTHER-AP", connection.CurrentNetworkSsid);
            Assert.False(_app.Wifi.IsInitialized);
        }

        [Fact]
        public void SettingsChangesSurviveANewSettingsInstance()
        {
            var settingsVm = _app.Get<SettingsViewModel>();
            string changed = null;
            settingsVm.PropertyChanged += (s, e) => changed = e.PropertyName;

            settingsVm.CurrentLanguage = "fr_FR";
            _app.Get<ILocalData>().Save(true, "key_allow_vibrations");

            var reopened = new Settings(new FakeLocalData(Path.Combine(_app.DataDirectory, "preferences.json")));
            Assert.Equal(nameof(SettingsViewModel.CurrentLanguage), changed);
            Assert.Equal("fr_FR", reopened.CurrentLanguage);
            Assert.True(reopened.GetAllowVibrations());
            Assert.False(reopened.GetAllowNotifications());
        }

        [Fact]
        public void OnlyTheAppsLanguagesAreSupported()
        {
            var settingsVm = _app.Get<SettingsViewModel>();

            Assert.True(settingsVm.IsLanguageSupported("en_US"));
            Assert.True(settingsVm.IsLanguageSupported(settingsVm.DefaultLanguage));
            Assert.False(settingsVm.IsLanguageSupported("xx_XX"));
            Assert.False(settingsVm.IsLanguageSupported(null));
        }

        [Fact]
        public void AboutShowsTheAppVersion()
        {
            _app.PlatformFeatures.AppVersion = "2.5.1";

            Assert.EndsWith("2.5.1", _app.Get<AboutViewModel>().VersionText);
        }

        [Fact]
        public async Task HandOnSpeedReferenceReachesTheDrive()
        {
            await _app.Get<DeviceConnectionViewModel>().ConnectDemoModeAsync();
            var motor = _app.Get<MotorSpeedViewModel>();

            await motor.ResumeAsync();
            Assert.Equal(-1500, motor.MinSpeedReference);
            Assert.Equal(1500, motor.MaxSpeedReference);
            Assert.Equal(200, motor.SpeedReference);
            Assert.Contains(_app.Timers.Timers, t => t.IsRunning);

            motor.SpeedReference = 900;
            motor.SpeedReference = 750;
            var device = _app.Connector.ConnectedDevice;
            var deadline = DateTime.UtcNow + Timeout;
            while ((await device.GetMotorSpeedSettingsAsync(false, false, default)).SpeedReference != 750 && DateTime.UtcNow < deadline)
            {
                await Task.Delay(50);
            }

            Assert.Equal(750, (await device.GetMotorSpeedSettingsAsync(false, false, default)).SpeedReference);
            await motor.PauseAsync();
            Assert.DoesNotContain(_app.Timers.Timers, t => t.IsRunning);
        }

        [Fact]
        public async Task InDemoModeTheFileTransferGoesToTheSimulatedDrive()
        {
            await _app.Get<DeviceConnectionViewModel>().ConnectDemoModeAsync();

            var protocol = await _app.Get<IFileTransferProtocolFactory>().CreateAsync(_app.Connector.Address);

            Assert.IsType<WLCP.Adapter.Device.GARDEZO.FileTransfer.MockFileTransferProtocol>(protocol);
        }

        [Fact]
        public async Task DisconnectReleasesTheDrive()
        {
            await _app.Get<DeviceConnectionViewModel>().ConnectDemoModeAsync();

            await _app.Connector.DisconnectAsync();

            Assert.Null(_app.Connector.ConnectedDevice);
            Assert.Null(_app.Connector.Address);
        }
    }
}
