using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Drive.Stub.Hmi;
using Drive.Stub.Hmi.Nx;
using GARDEZO.API;
using GARDEZO.Core.Drive;
using WLCP.Adapter.Device.GARDEZO;
using WLCP.Common.Source.Adapter.Logger;
using WLCP.Common.Source.Helpers;
using WLCP.Common.Source.Helpers.Utility.XML;
using WLCP.Core.Device;
using Xunit;

namespace WLCP.Tests.Welvovia
{
    /// <summary>
    /// The Welvovia device adapter over an NXP drive (the stand-in, on a CAN adapter): the device
    /// factory initialises the library, the adapter wraps the connected drive and shows its menus,
    /// parameters and alarms.
    /// </summary>
    public class WelvoviaDeviceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from an unchanged
        /// profile and drive.
        /// </summary>
        private readonly NxpProfile _profile = new NxpProfile();
        private readonly IDrive _drive;
        private readonly Adapter.Device.GARDEZO.Welvovia.Device _device;

        public WelvoviaDeviceTests()
        {
            var loggers = new DebugLoggerFactory();
            var parser = new XmlParser();
            var container = new Container();
            // Constructed for its effect of setting up the library before the connection below;
            // the instance itself is not kept.
            new DeviceFactory(loggers, false, parser, container);
            _drive = API1.DeviceConnector.ConnectToDevice(new HmiCanAdapter(_profile.Model), 1);
            // The adapter gets the same parser and container that were given to the factory.
            _device = new Adapter.Device.GARDEZO.Welvovia.Device(_drive, loggers.Create("NXP(CAN 1)", false), parser, container);
        }

        public void Dispose()
        {
            // The adapter goes first because it wraps the drive that the connector releases next.
            _device.Dispose();
            API1.DeviceConnector.DisposeDevice(_drive);
        }

        [Fact]
        public async Task ShowsTheMenusOfTheDrive()
        {
            var parameterMenu = await _device.GetMenuAsync(MenuType.Parameter, CancellationToken.None);
            Assert.Equal(new[] { "Monitor", "Parameters", "Expander boards", "System menu" }, parameterMenu.Select(group => group.Name));

            var monitorMenu = await _device.GetMenuAsync(MenuType.Monitor, CancellationToken.None);
            var monitor = monitorMenu.First(group => group.Name == "Monitor");
            var values = await _device.GetParametersAsync(monitor, CancellationToken.None);
            Assert.Equal(new[] { "Output frequency", "Motor current" }, values.Select(value => value.Name));
            Assert.True(values[0].IsReadOnly);
            Assert.Equal("Hz", values[0].Unit);

            // Index 2 is "Expander boards", by the menu order asserted above.
            var slotA = Assert.Single(await _device.GetChildrenAsync(parameterMenu[2], CancellationToken.None));
            Assert.Equal("A:OPTA1", slotA.Name);
        }

        [Fact]
        public async Task ADriveControlledFromItsPanelIsInLocalMode()
        {
            Assert.Equal(DeviceMode.Local, await _device.GetDeviceModeAsync(CancellationToken.None));
        }

        [Fact]
        public async Task ReadsAndWritesAParameter()
        {
            _profile.Variables.ByIndex(NxpProfile.MaxFrequencyIndex).Value = 5000;
            // Index 1 is "Parameters", by that same menu order.
            var parameters = (await _device.GetMenuAsync(MenuType.Parameter, CancellationToken.None))[1];

            var maxFrequency = Assert.Single(await _device.GetParametersAsync(parameters, CancellationToken.None));
            Assert.Equal("Max frequency", maxFrequency.Name);
            Assert.Equal("2.1", maxFrequency.Identifier);
            Assert.False(maxFrequency.IsReadOnly);
            Assert.Equal("320.00", maxFrequency.Max);
            // The raw value 5000 set above reads as "50.00", which means two decimals, or raw
            // divided by 100.
            Assert.Equal("50.00", await _device.GetParameterValueAsync(maxFrequency, CancellationToken.None));

            // The test expects 0 on success. By the same scaling, "45.50" is stored as raw 4550.
            Assert.Equal(0, await _device.SetParameterValueAsync(maxFrequency, valueAsString: "45.50"));
            Assert.Equal(4550, _profile.Variables.ByIndex(NxpProfile.MaxFrequencyIndex).Value);
        }

        [Fact]
        public async Task ListsActiveAlarmsAndTheAlarmLog()
        {
            _profile.ActiveFaults.Add(51, "Ext Fault");
            var statusWord = _profile.Variables.ByIndex(NxControlPlaceObject.StatusWordIndex);
            // Sets bit 0x10 and keeps the word's other bits. The last test shows that without this
            // bit the adapter returns null even though a fault is listed.
            statusWord.Value = (int)statusWord.Value | 0x10;

            var active = Assert.Single(await _device.GetActiveAlarmsAsync(CancellationToken.None));
            Assert.Equal("51", active.Identifier);
            Assert.Equal("Ext Fault", active.Name);
            Assert.True(active.IsActive);

            var logged = Assert.Single(await _device.GetAlarmLogAsync(CancellationToken.None));
            // This entry is not the fault added above: the profile's alarm log already holds it.
            Assert.Equal("2", logged.Identifier);
            Assert.Equal("Overvoltage", logged.Name);
            Assert.Contains(await _device.GetAlarmParametersAsync(logged, CancellationToken.None), parameter => parameter.Name == "Report value");
        }

        [Fact]
        public async Task NoAlarmStateMeansNoActiveAlarms()
        {
            _profile.ActiveFaults.Add(51, "Ext Fault");

            Assert.Null(await _device.GetActiveAlarmsAsync(CancellationToken.None));
        }
    }
}
