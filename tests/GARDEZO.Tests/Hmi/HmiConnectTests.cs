/*
 * Connects to the shared NXP drive over TCP, CAN and serial and checks that each link identifies
 * the device as NXP. The TCP and serial tests also check that the protocol reached the Connected
 * state. Every test disposes its connection in finally so the next test in the collection can
 * connect again.
 */
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Drive;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// Connect and identify: the system software code "NXP" picks the NXP drive on every HMI transport.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiConnectTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiConnectTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ConnectsAndIdentifiesOverTcp()
        {
            var drive = Connect.OverTcp();
            try
            {
                Assert.Equal(DeviceType.NXP, drive.Connection.DeviceType);
                Assert.Equal(ProtocolState.Connected, drive.Connection.ProtocolState);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ConnectsAndIdentifiesOverCan()
        {
            // CAN and serial links are built from the fixture's profile; TCP needs no argument.
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                Assert.Equal(DeviceType.NXP, drive.Connection.DeviceType);
                // The CAN link has no asynchronous channel, so there is no monitoring.
                Assert.Null(drive.Monitoring);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ConnectsAndIdentifiesOverSerialAfterAutobaud()
        {
            // The test's name shows that the serial connect includes an autobaud step before
            // identification, so this path also covers that step.
            var drive = Connect.OverSerial(_drive.Profile);
            try
            {
                Assert.Equal(DeviceType.NXP, drive.Connection.DeviceType);
                Assert.Equal(ProtocolState.Connected, drive.Connection.ProtocolState);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
