using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Device;
using WLCP.Core.Helpers;
using WLCP.Core.Platform_features;
using Xunit;
using SimulatedDevice = WLCP.Adapter.Device.Simulator.Device;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// The status screen, side menu and alarm screens on the simulated drive, through the app's
    /// wiring.
    /// </summary>
    public class StatusAndAlarmsTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private readonly AppWiring _app = new AppWiring();

        private async Task<SimulatedDevice> ConnectDemoAsync()
        {
            await _app.Get<DeviceConnectionViewModel>().ConnectDemoModeAsync();
            return (SimulatedDevice)_app.Connector.ConnectedDevice;
        }

        private static async Task Eventually(Func<bool> condition)
        {
            var end = DateTime.UtcNow + Timeout;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "The condition was not met in time.");
                await Task.Delay(50);
            }
        }

        private static async Task<T> Within<T>(Task<T> task)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(Timeout)));
            return await task;
        }

        [Fact]
        public async Task StatusValuesFollowTheDrive()
        {
            var device = await ConnectDemoAsync();
            var status = _app.Get<StatusViewModel>();
            await status.ResumeAsync();
            Assert.Equal(5, status.Parameters.Count);
            Assert.Equal("FC302", status.DeviceName);
            Assert.Equal(status.ModeAuto, status.Mode);

            // The drive's own refresh: what the tiles show once it has told its new values.
            var shown = new TaskCompletionSource<(IList<IDeviceParameter>, IList<string>, List<string>)>();
            device.StatusParameterValuesChanged += (s, values) =>
                shown.TrySetResult((device.StatusParameters, values, status.Parameters.Select(p => p.Value).ToList()));
            var (parameters, driveValues, tileValues) = await Within(shown.Task);

            Assert.Equal(driveValues.Count, tileValues.Count);
            for (var i = 0; i < driveValues.Count; i++)
            {
                var (unit, value) = status.ParseValues(tileValues[i]);
                Assert.Equal(driveValues[i], value);
                Assert.Equal(string.IsNullOrEmpty(value) ? string.Empty : parameters[i].Unit, unit);
                Assert.Equal(parameters[i].Name, status.Parameters[i].Name);
            }

            Assert.Equal(device.StatusMessage, status.StatusMessage);
            Assert.Equal("1", status.ActiveSetup);
        }

        [Fact]
        public async Task PausedStatusNoLongerFollowsTheDrive()
        {
            var device = await ConnectDemoAsync();
            var status = _app.Get<StatusViewModel>();
            await status.ResumeAsync();
            await status.PauseAsync();
            var shownBefore = status.Parameters.Select(p => p.Value).ToList();

            var told = new TaskCompletionSource<bool>();
            device.StatusParameterValuesChanged += (s, values) => told.TrySetResult(true);
            await Within(told.Task);

            Assert.Equal(shownBefore, status.Parameters.Select(p => p.Value).ToList());
        }

        [Fact]
        public async Task AModeCommandReachesTheDrive()
        {
            var device = await ConnectDemoAsync();
            var status = _app.Get<StatusViewModel>();
            await status.ResumeAsync();

            status.SetModeOffCommand.Execute(null);
            await Eventually(() => device.Mode == DeviceMode.StopMode && !status.IsThinking);

            Assert.Equal(status.ModeOff, status.Mode);
            Assert.True(status.IsModeOff);
            // Stopping the motor needs no confirmation.
            Assert.DoesNotContain(_app.Dialogs.Shown, d => d.Kind == "ModeChange");
        }

        [Fact]
        public async Task ModesThatStartTheMotorAreConfirmedAndHandOnOpensTheMotorSpeedPage()
        {
            var device = await ConnectDemoAsync();
            var status = _app.Get<StatusViewModel>();
            await status.ResumeAsync();

            _app.Dialogs.ConfirmAnswer = false;
            status.SetModeHandsOnCommand.Execute(null);
            Assert.Single(_app.Dialogs.Shown, d => d.Kind == "ModeChange");
            Assert.Equal(DeviceMode.LCPRemoteMode, device.Mode);

            _app.Dialogs.ConfirmAnswer = true;
            status.SetModeHandsOnCommand.Execute(null);
            await Eventually(() => _app.Navigation.CurrentPageKey == "MotorSpeed");
            Assert.Equal(DeviceMode.FwdMode, device.Mode);
            Assert.Equal(status.ModeHandsOn, status.Mode);

            // Leaving hand-on on the motor speed page returns to the status page.
            status.SetModeOffCommand.Execute(null);
            await Eventually(() => _app.Navigation.CurrentPageKey == "Status");
            Assert.Equal(DeviceMode.StopMode, device.Mode);
        }

        [Fact]
        public async Task SearchFindsAParameterByNumber()
        {
            await ConnectDemoAsync();
            var sideMenu = _app.Get<SideMenuViewModel>();

            sideMenu.SearchText = "0-20";
            sideMenu.OpenSearchCommand.Execute(null);
            sideMenu.SearchParameterCommand.Execute(null);
            Assert.True(sideMenu.IsWaitingForSearchResults);
            await Eventually(() => !sideMenu.IsWaitingForSearchResults);

            var result = sideMenu.SearchParameterResult;
            Assert.Equal("0-20", result.Identifier);
            Assert.Equal("Speed [RPM]", result.Value);
            Assert.False(string.IsNullOrEmpty(result.Name));

            sideMenu.ItemSelectedCommand.Execute(result);
            Assert.Equal("ParameterEditValueList", _app.Navigation.CurrentPageKey);
            Assert.Same(result.Parameter, _app.Navigation.Pages.Last().Parameter);
            Assert.False(sideMenu.IsSearchOpen);
        }

        [Fact]
        public async Task SearchOfANumberTheDriveDoesNotKnowFindsNothing()
        {
            await ConnectDemoAsync();
            var sideMenu = _app.Get<SideMenuViewModel>();

            sideMenu.SearchText = "99-99";
            sideMenu.SearchParameterCommand.Execute(null);
            await Eventually(() => !sideMenu.IsWaitingForSearchResults);

            Assert.Null(sideMenu.SearchParameterResult);
        }

        [Fact]
        public async Task ResetClearsTheActiveAlarms()
        {
            await ConnectDemoAsync();
            var status = _app.Get<StatusViewModel>();
            await status.ResumeAsync();
            var sideMenu = _app.Get<SideMenuViewModel>();

            // The simulated drive raises its alarm when its quick menu is read.
            sideMenu.ToggleQuickMenuCommand.Execute(null);
            await Eventually(() => status.IsAlarmActive);

            status.NavigateAlarmListCommand.Execute(null);
            Assert.Equal("ActiveAlarms", _app.Navigation.CurrentPageKey);
            var activeAlarms = _app.Get<ActiveAlarmsViewModel>();
            await activeAlarms.ResumeAsync();
            Assert.NotEmpty(activeAlarms.ActiveAlarms);

            activeAlarms.ResetAlarmsCommand.Execute(null);
            await Eventually(() => activeAlarms.ActiveAlarms.Count == 0 && !activeAlarms.IsThinking);

            Assert.False(status.IsAlarmActive);
            Assert.False(status.IsWarningActive);
        }

        [Fact]
        public async Task TheSharedAlarmLogTextHoldsEveryAlarmOfTheLog()
        {
            var device = await ConnectDemoAsync();
            var alarmLog = _app.Get<AlarmLogViewModel>();
            await alarmLog.ResumeAsync();
            var log = await device.GetAlarmLogAsync(CancellationToken.None);
            Assert.Equal(log.Select(a => a.Identifier), alarmLog.SortedList.Select(a => a.Identifier));

            alarmLog.SendAlarmItemSelect();
            var shared = Assert.Single(_app.PlatformFeatures.SentAlarmLists);
            var text = await _app.Get<IAlarmLogTemplateService>().GenerateAlarmLogTemplateListAsync(shared);

            foreach (var alarm in log)
            {
                Assert.Contains($"{WebUtility.HtmlEncode(alarm.Identifier)} - {WebUtility.HtmlEncode(alarm.Name)}", text);
                Assert.Contains(WebUtility.HtmlEncode(alarm.Help), text);
            }
        }

        [Fact]
        public async Task AnAlarmOfTheLogOpensItsDetailsWhichAreShared()
        {
            await ConnectDemoAsync();
            var alarmLog = _app.Get<AlarmLogViewModel>();
            await alarmLog.ResumeAsync();

            var alarm = alarmLog.SortedList.First();
            alarmLog.AlarmSelectedCommand.Execute(alarm);
            var page = _app.Navigation.Pages.Last();
            Assert.Equal("AlarmDetails", page.Page);

            var details = _app.Get<AlarmParameterListViewModel>();
            await details.ResumeAsync(page.Parameter);
            Assert.Equal($"{alarm.Identifier} - {alarm.Name}", details.Title);
            Assert.Equal(new[] { "25 Hz", "35 Hz", "45 Hz" }, details.AlarmParameters.Select(p => p.Value));

            details.ShareAlarm();
            var shared = Assert.Single(_app.PlatformFeatures.SentAlarms);
            var text = _app.Get<IAlarmLogTemplateService>().GenerateAlarmLogTemplate(shared);
            Assert.Contains("Test param 2: 35 Hz", text);
        }

        [Fact]
        public async Task ATileShowsTheReadingChosenForItsDisplayLine()
        {
            var device = await ConnectDemoAsync();
            var status = _app.Get<StatusViewModel>();

            Assert.True(await status.CreateValueItemList(0));
            Assert.Equal(new[] { "None", "Speed", "Motor Current", "Power", "Frequency", "Reference" },
                status.ParamaParameterValueViewModels.Select(v => v.Name));

            await status.ChangeDeviceParameterAsync(2);
            var displayLine = await device.FindParameterAsync("0-20", CancellationToken.None);
            Assert.Equal("3", displayLine.Value.ValueAsString);

            // The drive has five display lines, so five tiles.
            Assert.False(await status.CreateValueItemList(5));
        }

        [Fact]
        public async Task ATilesChartStyleIsStoredOnThePhone()
        {
            var status = _app.Get<StatusViewModel>();
            Assert.Equal(5, status.GetGraphList().Count);
            var styleChanges = status.GraphStyleValue;

            status.SortStatusParameters(3, -1, GraphStyle.Circle);
            Assert.NotEqual(styleChanges, status.GraphStyleValue);

            var restarted = new AppWiring();
            File.Copy(Path.Combine(_app.DataDirectory, "preferences.json"), Path.Combine(restarted.DataDirectory, "preferences.json"));
            Assert.Equal(GraphStyle.Circle, restarted.Get<StatusViewModel>().GraphStyleList[3].Style);
            Assert.Equal(GraphStyle.Arc, restarted.Get<StatusViewModel>().GraphStyleList[4].Style);
        }

        [Fact]
        public async Task NewAlertsAreNotifiedOnceAndVibrateOnlyWhenAllowed()
        {
            var device = await ConnectDemoAsync();
            var localData = _app.Get<ILocalData>();
            localData.Save(true, "key_allow_notifications");
            var status = _app.Get<StatusViewModel>();
            await status.ResumeAsync();

            // The simulated drive tells its alerts each time they are read.
            var alerts = await device.GetActiveAlarmsAsync(CancellationToken.None);
            await device.GetActiveAlarmsAsync(CancellationToken.None);
            Assert.Equal(alerts.Count, _app.PlatformFeatures.Notifications.Count);
            Assert.Equal(0, _app.PlatformFeatures.Vibrations);

            // Once the drive has no alert, the same alerts are new again.
            localData.Save(true, "key_allow_vibrations");
            await device.ResetAsync();
            await device.GetActiveAlarmsAsync(CancellationToken.None);
            Assert.Equal(2 * alerts.Count, _app.PlatformFeatures.Notifications.Count);
            Assert.Equal(1, _app.PlatformFeatures.Vibrations);
        }

        [Fact]
        public async Task MenuTogglesListTheirRowsAndARowOpensItsPage()
        {
            var device = await ConnectDemoAsync();
            var sideMenu = _app.Get<SideMenuViewModel>();

            sideMenu.ToggleMainMenuCommand.Execute(null);
            await Eventually(() => sideMenu.SideMenuItems.Count > 0);
            Assert.True(sideMenu.IsMainMenuSelected);
            var mainMenu = await device.GetMenuAsync(MenuType.Extended, CancellationToken.None);
            Assert.Equal(mainMenu.Select(g => g.Identifier), sideMenu.SideMenuItems.Select(i => i.Identifier));
            var second = sideMenu.SideMenuItems[1];
            Assert.Equal(second.Identifier, sideMenu.GetMenuGroup(second).Identifier);
            Assert.Equal(1, sideMenu.SelectedItemIndex);

            // The open toggle closes; another opens its own rows.
            sideMenu.ToggleMainMenuCommand.Execute(null);
            await Eventually(() => sideMenu.SideMenuItems.Count == 0);
            Assert.False(sideMenu.IsMainMenuSelected);

            sideMenu.ToggleLcpCopyMenuCommand.Execute(null);
            var phone = sideMenu.SideMenuItems.Single(i => i.Type == SideMenuItemViewModel.ItemType.LcpCopyPhone);
            sideMenu.ItemSelectedCommand.Execute(phone);
            Assert.Equal("LcpBackup", _app.Navigation.CurrentPageKey);
            Assert.True(sideMenu.IsLcpCopyPhoneMenuSelected);
            Assert.False(sideMenu.IsLcpCopyModuleMenuSelected);
            Assert.False(sideMenu.IsSideMenuOpen);
        }

        [Fact]
        public async Task DisconnectAsksThenLeavesTheDriveForTheConnectionPage()
        {
            await ConnectDemoAsync();
            var sideMenu = _app.Get<SideMenuViewModel>();

            _app.Dialogs.ConfirmAnswer = false;
            sideMenu.DisconnectCommand.Execute(null);
            Assert.NotNull(_app.Connector.ConnectedDevice);
            Assert.False(sideMenu.IsDisconnectButtonSelected);

            _app.Dialogs.ConfirmAnswer = true;
            sideMenu.DisconnectCommand.Execute(null);
            await Eventually(() => _app.Navigation.CurrentPageKey == "DeviceConnection");
            Assert.Null(_app.Connector.ConnectedDevice);
            Assert.Equal(2, _app.Dialogs.Shown.Count(d => d.Kind == "Disconnect"));
        }
    }
}
