using System.Collections.Generic;
using System.Linq;
using Drive.Stub.Hmi.V100;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Config;
using GARDEZO.Core.Datalogger.Settings;
using GARDEZO.Core.Datalogger.Signal;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Tests.Hmi;
using Xunit;

namespace GARDEZO.Tests.V100
{
    /// <summary>
    /// Datalogger 1 of the V100 drive: its settings file, its newest logged data, and control.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class V100DataloggerTests : IClassFixture<V100DriveFixture>
    {
        /// <summary>
        /// Default signal name in the drive's profile. Settings read before any write, and after a
        /// factory reset, name it as both the logged signal and the trigger.
        /// </summary>
        private const string Signal = "4:80:2";

        /// <summary>
        /// Shared by every test of the class, so profile counters such as Reloads accumulate across
        /// them.
        /// </summary>
        private readonly V100DriveFixture _drive;

        public V100DataloggerTests(V100DriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsAndWritesSettings()
        {
            var drive = _drive.Connect();
            try
            {
                var datalogger = drive.Datalogger.Create(DataloggerType.V100Primary);
                Assert.True(datalogger.GetDataloggerSettings(out var settings));
                Assert.Equal(Signal, settings.Signals.Single().Name);
                Assert.Equal((ushort)10, settings.Config.SampleRate);
                Assert.Equal(Signal, settings.Trigger.Name);

                // The drive's Datalogger object also acts as the factory for settings, signals,
                // configs and triggers, and each role is reached through a cast.
                var factory = (IDataloggerSettingsFactory)drive.Datalogger;
                // Reference 4:80:1 differs from the default 4:80:2, so reading back after the
                // write shows the change.
                var maxFrequency = drive.ReferenceFactory.CreateHmiMtrReference(4, 80, 1);
                var signal = ((IDataloggerSignalFactory)drive.Datalogger).CreateSignal(maxFrequency);
                // The first argument becomes the sample rate that is read back as 20.
                var config = ((IDataloggerConfigFactory)drive.Datalogger).CreateConfig(20, 50, TriggerMode.Single);
                var trigger = ((IDataloggerTriggerFactory)drive.Datalogger).CreateTrigger(signal, OperatorType.GreaterThan, "4000");
                Assert.True(datalogger.SetDataloggerSettings(factory.CreateSettings(new List<IDataloggerSignal> { signal }, trigger, config,
                    DataloggerType.V100Primary)));
                Assert.Equal(1, _drive.Profile.Datalogger.Reloads);

                Assert.True(datalogger.GetDataloggerSettings(out var written));
                Assert.Equal("4:80:1", written.Signals.Single().Name);
                Assert.Equal((ushort)20, written.Config.SampleRate);

                // Restoring defaults puts 4:80:2 back for the other tests that share this drive.
                Assert.True(datalogger.RestoreFactoryDefaults());
                Assert.True(datalogger.GetDataloggerSettings(out var restored));
                Assert.Equal(Signal, restored.Signals.Single().Name);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ReadsNewestLoggedData()
        {
            var drive = _drive.Connect();
            try
            {
                var datalogger = drive.Datalogger.Create(DataloggerType.V100Primary);
                Assert.True(datalogger.GetNewestDataloggerLogData(out var logged));

                Assert.Equal(new long[] { 0, 10, 20, 30 }, logged.Data.LoggedTimes.Select(time => time.TimeUs));
                // Each sample carries the trigger's value as well as the logged signal's value.
                // The filter drops the trigger's value and leaves one value, which is compared
                // with the profile's samples as doubles.
                Assert.Equal(V100Profile.LoggedSamples.Select(sample => (double)sample),
                    logged.Data.LoggedTimes.Select(time => time.SignalValues.Single(value => !(value.Signal is IDataloggerTrigger)).Value));
                Assert.Equal(V100Profile.DriveName, logged.MetaData.Nodes.Single(node => node.DataName == "Drive").Datavalue);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void StartsAndStopsAndRefusesSecondary()
        {
            var drive = _drive.Connect();
            try
            {
                var datalogger = drive.Datalogger.Create(DataloggerType.V100Primary);
                Assert.True(datalogger.StartDatalogger());
                Assert.True(datalogger.GetCurrentSignalvalues(out var running));
                Assert.Equal(MainState.Running, running.Status.MainDataLoggerState);
                Assert.True(datalogger.StopDatalogger());
                // Stopping halts logging but keeps the datalogger open. Only Dispose closes it.
                Assert.False(_drive.Profile.Datalogger.Running);
                Assert.True(_drive.Profile.Datalogger.IsOpen);
                datalogger.Dispose();
                Assert.False(_drive.Profile.Datalogger.IsOpen);

                // The secondary datalogger can be created but refuses to start, while NXDefault is
                // rejected when it is created.
                Assert.False(drive.Datalogger.Create(DataloggerType.V100Secondary).StartDatalogger());
                Assert.Throws<System.NotSupportedException>(() => drive.Datalogger.Create(DataloggerType.NXDefault));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
