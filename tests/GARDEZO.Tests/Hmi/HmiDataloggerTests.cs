using System.Linq;
using Drive.Stub.Hmi;
using GARDEZO.Core.Datalogger;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// The NXP datalogger: settings, trigger info and the logged samples read from the drive's memory.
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
                using (var datalogger = drive.Datalogger.Create(DataloggerType.NXDefault))
                {
                    Assert.True(datalogger.StartDatalogger());
                    Assert.True(datalogger.GetDataloggerLogData(out var log));

                    var signal = Assert.Single(log.Settings.Signals);
                    Assert.Equal(NxpProfile.OutputFrequencyIndex, signal.Reference.Index);
                    var values = log.Data.LoggedTimes.Select(time => time.SignalValues[0].Value).ToArray();
                    Assert.Equal(NxpProfile.LoggedSamples.Select(sample => (double)sample).ToArray(), values);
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
                    Assert.False(datalogger.GetDataloggerLogData(out var log, true, 3));
                    Assert.Null(log);
                }
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
