/*
 * Reads active and history faults of the NXP drive over CAN, with fault texts and the safety
 * function name of a safety fault. Tests that add faults on the drive clear them in finally,
 * because the active list belongs to the shared profile and would otherwise leak into other tests.
 * A full list of 255 active faults must be read to its end within a time limit. An empty list must
 * give a successful result whose value is null, not an empty list.
 */
using System.Threading.Tasks;
using Xunit;
using GARDEZO.Core.Drive.Fault;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// Faults of the NXP drive: the active list and the history, each fault with its text, and the
    /// safety function of a safety fault named from the embedded language table.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiFaultTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiFaultTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsActiveAndHistoryFaultsWithTextsOverCan()
        {
            // A safety (VSE) fault of function 1 (STO): fault type bit 0x80, subcode high byte 1.
            _drive.Profile.ActiveFaults.Add(51, "Ext Fault", 0x80, 0x0100);
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var active = drive.FaultDiagnostics.GetFaults(Faults.Active);
                Assert.True(active.Ok);
                var fault = Assert.Single(active.Value);
                Assert.Equal("Ext Fault", fault.Name);
                Assert.Equal("51", fault["Fcode"].Value);
                Assert.Equal("STO", fault["SafetyFunction"].Value);

                var history = drive.FaultDiagnostics.GetFaults(Faults.History);
                Assert.True(history.Ok);
                // The history holds one fault, which is already on the drive, and its text is read
                // from the FaultText field.
                Assert.Equal("Overvoltage", Assert.Single(history.Value)["FaultText"].Value);
            }
            finally
            {
                _drive.Profile.ActiveFaults.Clear();
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void AFullListOf255ActiveFaultsIsReadToItsEnd()
        {
            for (var i = 0; i < 255; i++)
            {
                _drive.Profile.ActiveFaults.Add(51, "Ext Fault");
            }
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                // The read runs on a task so that a read that never ends fails the test after 30
                // seconds instead of hanging it.
                var read = Task.Run(() => drive.FaultDiagnostics.GetFaults(Faults.Active));
                Assert.True(read.Wait(30000));
                Assert.True(read.Result.Ok);
                // All 255 faults must arrive, with none cut off at the end of the list.
                Assert.Equal(255, read.Result.Value.Count);
            }
            finally
            {
                _drive.Profile.ActiveFaults.Clear();
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void NoActiveFaultsGivesAnEmptyAnswer()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var active = drive.FaultDiagnostics.GetFaults(Faults.Active);
                Assert.True(active.Ok);
                // No active faults gives Ok with a null Value, so callers must check for null, not
                // for a zero count.
                Assert.Null(active.Value);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
