/*
 * Connects to an FC drive through the Connect helper, over TCP and over a serial link backed by
 * the fixture's drive table. Each connection must report a VLT device with its data link
 * connected. Connect.Dispose in a finally block frees each connection whatever the asserts do.
 */
using System;
using GARDEZO.API;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Communication.Media;
using Xunit;

namespace GARDEZO.Tests.Fc
{
    /// <summary>
    /// Connect: an FC connection is the link alone, and the drive is always a VLT.
    /// </summary>
    [Collection(FcCollection.Name)]
    public class FcConnectTests
    {
        private readonly FcDriveFixture _drive;

        /// <summary>
        /// xUnit supplies the FcDriveFixture shared by the FcCollection tests; only its Table is
        /// used here.
        /// </summary>
        public FcConnectTests(FcDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ConnectsOverTcpAsAVltDrive()
        {
            var drive = Connect.OverTcp();
            try
            {
                Assert.Equal(DeviceType.VLT, drive.Connection.DeviceType);
                Assert.Equal(DataLinkState.Connected, drive.Connection.DataLinkState);
                // The file system is checked on the TCP connection only.
                Assert.NotNull(drive.FileSystem);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ConnectsOverASerialLink()
        {
            var drive = Connect.OverSerial(_drive.Table);
            try
            {
                Assert.Equal(DeviceType.VLT, drive.Connection.DeviceType);
                Assert.Equal(DataLinkState.Connected, drive.Connection.DataLinkState);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ConnectingWhereNoDriveListensFails()
        {
            // The test relies on nothing listening at the port after the fixture's; any exception
            // type is accepted.
            Assert.ThrowsAny<Exception>(() =>
                API1.DeviceConnector.ConnectToDevice("127.0.0.1", TransportLayer.FcOverTcp, FcDriveFixture.Port + 1, ping: false));
        }
    }
}
