/*
 * Exercises the safety service of the NXP drive over CAN: reading state, info and version; a full
 * parameterization, sealing and password change; and the activity log calls the board refuses.
 * Read-only tests use the shared fixture's profile, while the parameterization test builds its own
 * NxpProfile so the new container, seal and password stay out of the shared board. Each test
 * disposes its device in finally.
 */
using Drive.Stub.Hmi;
using Drive.Stub.Hmi.Nx;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Safety;
using GARDEZO.Safety.ActivityLog;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// The safety board behind the NXP drive: state, basic safety information and version; runtime
    /// data, parameterization, the sealed container and the password, kept by the board.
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

        [Fact]
        public void ParameterizesSealsAndChangesThePasswordOverCan()
        {
            var profile = new NxpProfile();
            var drive = Connect.OverCan(profile);
            try
            {
                var runtime = drive.Safety.GetRunTimeMonitoringData();
                Assert.True(runtime.Ok);
                Assert.Equal(profile.Safety.EstimatedSpeed, runtime.Value.SfEstimatedSpeed);
                Assert.True(runtime.Value.ProfiSafeStatusValid);

                // Order matters here: the container is edited, its CRC32 recomputed,
                // parameterization started with the admin password, sealing requested and
                // parameterization ended before the sealed container is read.
                var container = drive.Safety.CreateContainer(initDefaults: true);
                container.Sfunc.Ss1.T1 = 450;
                // The CRC32 is recomputed after T1 is set so it covers the edited content.
                container.UpdateCrc32();
                var verification = drive.Safety.StartParameterization(NxSafetyObject.AdminPassword, container);
                Assert.True(verification.Ok);
                // The board answers with the container it verified, which carries the edited T1.
                Assert.Equal(450u, verification.Value.Sfunc.Ss1.T1);
                Assert.True(drive.Safety.RequestSealedingOfContainer().Ok);
                Assert.True(drive.Safety.EndParameterization().Ok);

                // Reading back the sealed container shows the board kept both the seal flag and
                // the edited T1.
                var sealedContainer = drive.Safety.RequestSealedContainer();
                Assert.True(sealedContainer.Ok);
                Assert.True(sealedContainer.Value.MetaData.IsSealed);
                Assert.Equal(450u, sealedContainer.Value.Sfunc.Ss1.T1);

                // Once the admin password is changed, the old AdminPassword is refused with
                // Safety_InvalidPassword, while transferring the sealed container with the new one
                // succeeds.
                Assert.True(drive.Safety.ChangeUserPassword(NxSafetyObject.AdminPassword, UserLevel.Admin, "4711").Ok);
                Assert.Equal(ServiceError.Safety_InvalidPassword,
                    drive.Safety.StartParameterization(NxSafetyObject.AdminPassword, container).Error);
                Assert.True(drive.Safety.TransferSealedContainer("4711", sealedContainer.Value).Ok);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ActivityLogCallsTheBoardRefusesFailWithItsStatus()
        {
            // The stand-in board answers the activity log commands with its "other error" status.
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                // Each of the three calls returns a failed result carrying Safety_Misc rather than
                // throwing.
                var log = drive.Safety.ReadActivityLog(5);
                Assert.False(log.Ok);
                Assert.Equal(ServiceError.Safety_Misc, log.Error);

                var read = drive.Safety.ReadActivityLogMask();
                Assert.False(read.Ok);
                Assert.Equal(ServiceError.Safety_Misc, read.Error);

                var write = drive.Safety.WriteActivityLogMask(new ActivityLogMask());
                Assert.False(write.Ok);
                Assert.Equal(ServiceError.Safety_Misc, write.Error);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
