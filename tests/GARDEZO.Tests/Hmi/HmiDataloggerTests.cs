/*
 * Drives the NXDefault datalogger of an NXP drive through the library's datalogger factories, over
 * TCP against the shared NxpDriveFixture and over CAN adapters built on a profile. Each datalogger
 * is created inside using, so it is disposed before the device itself is released in finally. The
 * test that writes settings uses a fresh NxpProfile of its own, so the changed signal list and
 * sample rate never reach the shared fixture's profile.
 */
using System.Collections.Generic;
using System.Linq;
using Drive.Stub.Hmi;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Config;
using GARDEZO.Core.Datalogger.Settings;
using GARDEZO.Core.Datalogger.Signal;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Core.Variable;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// The NXP datalogger: settings, trigger info and the logged samples read from the drive's memory;
    /// new settings kept, and the log recorded after them.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiDataloggerTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiDataloggerTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsTheLogFromFlashOverTcp()
        {
            var drive = Connect.OverTcp();
            try
            {
                // The logger is started before the log is read; the log is then compared sample by
                // sample with NxpProfile.LoggedSamples as doubles.
                using (var datalogger = drive.Datalogger.Create(DataloggerType.NXDefault))
                {
                    Assert.True(datalogger.StartDatalogger());
                    Assert.True(datalogger.GetDataloggerLogData(out var log));

                    var signal = Assert.Single(log.Settings.Signals);
                    Assert.Equal(NxpProfile.OutputFrequencyIndex, signal.Reference.Index);
                    var values = log.Data.LoggedTimes.Select(time => time.SignalValues[0].Value).ToArray();
                    Assert.Equal(NxpProfile.LoggedSamples.Select(sample => (double)sample).ToArray(), values);
                    // The profile records that the whole log was downloaded, so the read went
                    // through to the end.
                    Assert.True(_drive.Profile.Datalogger.DownloadComplete);
                }
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void MissingHistoryBufferIsRefused()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                using (var datalogger = drive.Datalogger.Create(DataloggerType.NXDefault))
                {
                    // With these arguments the read is refused, and the out parameter is left null
                    // rather than holding a partial log.
                    Assert.False(datalogger.GetDataloggerLogData(out var log, true, 3));
                    Assert.Null(log);
                }
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void LogFollowsTheSettingsWrittenOverCan()
        {
            var profile = new NxpProfile();
            var drive = Connect.OverCan(profile);
            try
            {
                using (var datalogger = drive.Datalogger.Create(DataloggerType.NXDefault))
                {
                    // The factories are reached by casting drive.Datalogger; signal, trigger and
                    // config are built first and then combined into one settings object.
                    var signal = ((IDataloggerSignalFactory)drive.Datalogger).CreateSignal((uint)IecDataType.Real4, NxpProfile.MotorCurrentIndex);
                    var trigger = ((IDataloggerTriggerFactory)drive.Datalogger).CreateTrigger(signal, OperatorType.Rising, "10");
                    var config = ((IDataloggerConfigFactory)drive.Datalogger).CreateConfig(5, 50, TriggerMode.Single);
                    Assert.True(datalogger.SetDataloggerSettings(((IDataloggerSettingsFactory)drive.Datalogger).CreateSettings(
                        new List<IDataloggerSignal> { signal }, trigger, config, DataloggerType.NXDefault)));

                    Assert.True(datalogger.GetDataloggerSettings(out var settings));
                    Assert.Equal(NxpProfile.MotorCurrentIndex, settings.Signals.Single().Reference.Index);
                    // The sample rate read back is the 5 passed to CreateConfig.
                    Assert.Equal((ushort)5, settings.Config.SampleRate);

                    Assert.True(datalogger.GetDataloggerLogData(out var log));
                    // Every logged sample equals the 12.5 motor current, compared to three
                    // decimals, and consecutive samples are 6000 microseconds apart under these
                    // settings.
                    Assert.All(log.Data.LoggedTimes, time => Assert.Equal(12.5, time.SignalValues.Single().Value, 3));
                    Assert.Equal(6000, log.Data.LoggedTimes[1].TimeUs - log.Data.LoggedTimes[0].TimeUs);

                    // The settings have room for sixteen signals; a seventeenth is left out.
                    Assert.True(datalogger.SetDataloggerSettings(((IDataloggerSettingsFactory)drive.Datalogger).CreateSettings(
                        Enumerable.Repeat(signal, 17).ToList(), trigger, config, DataloggerType.NXDefault)));
                    Assert.True(datalogger.GetDataloggerSettings(out var full));
                    // The write itself still reports success, so the cut to sixteen can only be
                    // seen on the read-back.
                    Assert.Equal(16, full.Signals.Count);
                }
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
