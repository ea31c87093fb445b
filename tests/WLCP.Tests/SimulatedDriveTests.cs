/*
 * Builds a demo device through the simulator's DeviceFactory with an XmlParser, then checks it
 * through IDevice, the interface the app uses. The checks cover its group tree, parameter reads
 * and writes, alarms, backup and status updates. Every test creates its own device and disposes it
 * with using. Groups are reached by walking down from the root, asked for with a null parent.
 * Parameters are found by identifier with FindParameterAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Adapter.Device.Simulator;
using WLCP.Common.Source.Helpers.Utility.XML;
using WLCP.Core.Device;
using WLCP.Core.Device.Backup;
using Xunit;

namespace WLCP.Tests
{
    /// <summary>
    /// The jobs of the simulated drive (demo mode), through the simulator's device factory and the
    /// app's text lookup.
    /// </summary>
    public class SimulatedDriveTests
    {
        private static Task<IDevice> ConnectAsync()
        {
            // A new device for each call; the caller disposes it.
            return new DeviceFactory(new XmlParser()).CreateAsync();
        }

        [Fact]
        public async Task MenuGroupsHoldTheirParametersWithNames()
        {
            using (IDevice device = await ConnectAsync())
            {
                IList<IDeviceParameterGroup> root = await device.GetChildrenAsync(null, CancellationToken.None);
                // Single throws unless the root holds exactly one group 6-.
                IDeviceParameterGroup analogInOut = root.Single(group => group.Identifier == "6-");
                IDeviceParameterGroup liveZero = (await device.GetChildrenAsync(analogInOut, CancellationToken.None)).Single(group => group.Identifier == "6-0");

                IList<IDeviceParameter> parameters = await device.GetParametersAsync(liveZero, CancellationToken.None);

                // The child's Parent is the very group object it was fetched through.
                Assert.Same(analogInOut, liveZero.Parent);
                Assert.Equal(new[] { "6-00", "6-01" }, parameters.Select(parameter => parameter.Identifier));
                // Names come back in the same order as the identifiers.
                Assert.Equal(new[] { "Live Zero Timeout Time", "Live Zero Timeout" }, parameters.Select(parameter => parameter.Name));
            }
        }

        [Fact]
        public async Task WrittenParameterValueIsReadBack()
        {
            using (IDevice device = await ConnectAsync())
            {
                IDeviceParameter parameter = await device.FindParameterAsync("6-00", CancellationToken.None);

                // Writes by text; the call returns 0xFF, and reading back must give the same text.
                int result = await device.SetParameterValueAsync(parameter, valueAsString: "42");

                Assert.Equal(0xFF, result);
                Assert.Equal("42", await device.GetParameterValueAsync(parameter, CancellationToken.None));
            }
        }

        [Theory]
        [InlineData("1-80")]
        [InlineData("3-00")]
        [InlineData("5-12")]
        [InlineData("7-22")]
        public async Task AChoiceParameterStartsOnOneOfItsOptions(string identifier)
        {
            using (IDevice device = await ConnectAsync())
            {
                IDeviceParameter parameter = await device.FindParameterAsync(identifier, CancellationToken.None);

                string value = await device.GetParameterValueAsync(parameter, CancellationToken.None);

                // The cast needs a choice parameter, and its starting value must be one of its
                // option names.
                Assert.Contains(value, ((IDeviceNameValueParameter)parameter).ValueOptions.Select(option => option.Name));
            }
        }

        [Fact]
        public async Task UnknownParameterIsNotFound()
        {
            using (IDevice device = await ConnectAsync())
            {
                Assert.Null(await device.FindParameterAsync("99-99", CancellationToken.None));
            }
        }

        [Fact]
        public async Task ActiveAlarmsAreAnnouncedAndTheLogHoldsOnlyAlarms()
        {
            using (IDevice device = await ConnectAsync())
            {
                IList<IDeviceAlarm> announced = null;
                // Keeps the list the event carries, to compare it by reference.
                device.NewAlertDiscovered += (sender, alarms) => announced = alarms;

                IList<IDeviceAlarm> active = await device.GetActiveAlarmsAsync(CancellationToken.None);
                IList<IDeviceAlarm> log = await device.GetAlarmLogAsync(CancellationToken.None);

                Assert.Equal(8, active.Count);
                // Reading the active alarms raises NewAlertDiscovered with that same list
                // instance.
                Assert.Same(active, announced);
                // The log holds exactly these three identifiers, in this order.
                Assert.Equal(new[] { "[A1]", "[A2]", "[A4]" }, log.Select(alarm => alarm.Identifier));
            }
        }

        [Fact]
        public async Task BackupIsMadeAndRestored()
        {
            using (IDevice device = await ConnectAsync())
            {
                IList<MetaData> metadata = await device.CreateBackupMetadataAsync("demo backup");
                ParameterBackup backup = await device.CreateParameterBackupAsync(ParameterSetup.All, CancellationToken.None);
                // The metadata travels with the backup before the restore.
                backup.Metadata = metadata;

                // Restores into all setups from all setups; no parameter write may fail.
                IList<ParameterReference> failedWrites = await device.RestoreParameterBackupAsync(backup, ParameterSetup.All, ParameterSetup.All, CancellationToken.None);

                Assert.Equal("demo backup", metadata.Single(entry => entry.Type == MetaDataType.name).Value);
                Assert.Equal("DEMO", metadata.Single(entry => entry.Type == MetaDataType.device_type).Value);
                // The backup holds one setup, numbered 1.
                Assert.Equal(1, backup.Setups.Single().Number);
                Assert.Empty(failedWrites);
            }
        }

        [Fact]
        public async Task StatusValuesUpdate()
        {
            using (IDevice device = await ConnectAsync())
            {
                var updated = new TaskCompletionSource<IList<string>>();
                // TrySetResult keeps the first list and ignores later events, where SetResult
                // would throw on the second.
                device.StatusParameterValuesChanged += (sender, values) => updated.TrySetResult(values);

                // Waits at most 10 s; Assert.Same then tells whether the update or the timeout
                // finished first.
                Task first = await Task.WhenAny(updated.Task, Task.Delay(TimeSpan.FromSeconds(10)));

                Assert.Same(updated.Task, first);
                // One value arrives for each status parameter.
                Assert.Equal(device.StatusParameters.Count, (await updated.Task).Count);
                Assert.Equal(new[] { "16-17", "16-14" }, device.StatusParameters.Take(2).Select(parameter => parameter.Identifier));
                // The active setup is reported as the text "1".
                Assert.Equal("1", device.ActiveSetup);
            }
        }
    }
}
