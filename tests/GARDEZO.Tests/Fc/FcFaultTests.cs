/*
 * Reads the FC drive's fault history over TCP and checks that alarm log entries come back as keyed
 * fields, that empty slots are dropped and that asking for active faults throws
 * NotImplementedException. Each test opens its own connection and releases it in finally.
 */
using System;
using GARDEZO.Core.Drive.Fault;
using Xunit;

namespace GARDEZO.Tests.Fc
{
    /// <summary>
    /// Faults: the alarm log is read from parameters 1530-1532; active faults are not on FC.
    /// </summary>
    [Collection(FcCollection.Name)]
    public class FcFaultTests
    {
        [Fact]
        public void ReadsTheAlarmLogSkippingEmptySlots()
        {
            var drive = Connect.OverTcp();
            try
            {
                var faults = drive.FaultDiagnostics.GetFaults(Faults.History);
                Assert.True(faults.Ok);
                // Only two entries come back because the empty slots of the log are skipped, not
                // returned as blank faults.
                Assert.Equal(2, faults.Value.Count);
                Assert.Equal("14", faults.Value[0]["Number"].Value);
                Assert.Equal("12", faults.Value[0]["Value"].Value);
                Assert.Equal("3600s", faults.Value[0]["Time"].Value);
                Assert.Equal("7", faults.Value[1]["Number"].Value);
                Assert.Equal("520", faults.Value[1]["Value"].Value);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void AlarmLogEntriesWithoutSnapshotsHaveTheirFields()
        {
            var drive = Connect.OverTcp();
            try
            {
                var fault = drive.FaultDiagnostics.GetFaults(Faults.History).Value[0];

                Assert.True(fault.Contains("Number"));
                Assert.True(fault.Contains("Value"));
                // These entries carry Number and Value but no Details field, because an alarm log
                // entry without a snapshot has nothing to attach there.
                Assert.False(fault.Contains("Details"));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ActiveFaultsAreNotReadOverFc()
        {
            var drive = Connect.OverTcp();
            try
            {
                // The request fails with an exception, not with an unsuccessful result, so callers
                // on FC must not ask for Faults.Active.
                Assert.Throws<NotImplementedException>(() => drive.FaultDiagnostics.GetFaults(Faults.Active));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
