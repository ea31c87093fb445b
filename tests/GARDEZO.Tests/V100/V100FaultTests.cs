/*
 * Reads the V100's active faults and its fault history, and checks the error returned while
 * another tool holds the tool interface. The history lists both faults, the active one first.
 */
using System.Linq;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Tests.Hmi;
using Xunit;

namespace GARDEZO.Tests.V100
{
    /// <summary>
    /// Faults of the V100 drive, from the fault menu it builds through the tool interface.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class V100FaultTests : IClassFixture<V100DriveFixture>
    {
        private readonly V100DriveFixture _drive;

        public V100FaultTests(V100DriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsActiveFaultsAndHistory()
        {
            var drive = _drive.Connect();
            try
            {
                var active = drive.FaultDiagnostics.GetFaults(Faults.Active);
                Assert.True(active.Ok);
                var fault = Assert.Single(active.Value);
                Assert.Equal("Overcurrent", fault.Name);
                // Fault fields are reached by name and their values come back as strings, so code
                // 1 is compared as "1".
                Assert.Equal("1", fault["Code"].Value);

                var history = drive.FaultDiagnostics.GetFaults(Faults.History);
                Assert.Equal(new[] { "Overcurrent", "Undervoltage" }, history.Value.Select(element => element.Name));
                Assert.Equal("4", history.Value[1]["State"].Value);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ToolInterfaceHeldByAnotherToolGivesInUse()
        {
            // The flag sits on the class fixture's shared profile, so it is set before connecting
            // and cleared in finally; left set, every later test in this class would get InUse.
            _drive.Profile.Tool.HeldByOtherTool = true;
            var drive = _drive.Connect();
            try
            {
                var active = drive.FaultDiagnostics.GetFaults(Faults.Active);

                Assert.False(active.Ok);
                Assert.Equal(ServiceError.InUse, active.Error);
            }
            finally
            {
                _drive.Profile.Tool.HeldByOtherTool = false;
                Connect.Dispose(drive);
            }
        }
    }
}
