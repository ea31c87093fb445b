using GARDEZO.Core.Safety;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// The safety board behind the NXP drive: state, basic safety information and version.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiSafetyTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiSafetyTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsBoardStateAndInfoOverCan()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var state = drive.Safety.GetBoardState();
                Assert.True(state.Ok);
                Assert.Equal(BoadState.Run, state.Value.State);

                var info = drive.Safety.GetSafetyInfo();
                Assert.True(info.Ok);
                Assert.True(info.Value.OPTAF);
                Assert.True(info.Value.VSE);
                Assert.False(info.Value.Fieldbus);

                var version = drive.Safety.GetVersionInfo();
                Assert.True(version.Ok);
                Assert.Equal(2, version.Value.VseFwVersion.Major);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
