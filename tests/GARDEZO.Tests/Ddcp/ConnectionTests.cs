/*
 * Tests opening DDCP connections over TCP on loopback in three ways. API1 is reached through
 * DdcpStandIn, which serves a VltDrive on a port the system picks. A connect to a port where
 * nothing listens must fail. The obsolete API0 path is tried once against its own DdcpServer.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Drive.Stub.Ddcp;
using GARDEZO.API;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Communication.Media;
using Xunit;

namespace GARDEZO.Tests.Ddcp
{
    /// <summary>
    /// Connecting to a VLT drive over DDCP, through API1 and the obsolete API0.
    /// </summary>
    [Collection(DdcpStandIn.Collection)]
    public class ConnectionTests
    {
        [Fact]
        public void ConnectReachesAVltDriveAndReadsItsProtocolVersion()
        {
            using var standIn = new DdcpStandIn();

            Assert.Equal(DeviceType.VLT, standIn.Device.Connection.DeviceType);
            Assert.Equal(DataLinkState.Connected, standIn.Device.Connection.DataLinkState);
            Assert.Equal(new Version(1, 1, 0), standIn.Device.Connection.ProtocolVersion);
        }

        [Fact]
        public void ConnectFailsWhenNothingListens()
        {
            // Binding to port 0 lets the system choose a free port; stopping the listener right
            // away frees it, so the later connect finds nothing there.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // Any exception type counts; ping is off, so the failure comes from the connect
            // itself.
            Assert.ThrowsAny<Exception>(() => API1.DeviceConnector.ConnectToDevice("127.0.0.1", TransportLayer.DdcpOverTcp, port, ping: false));
        }

#pragma warning disable CS0618 // API0 and its DeviceReference are obsolete; this is the one test of that path.
        [Fact]
        public void ObsoleteApi0ConnectsReadsAVariableAndListsTheMainMenu()
        {
            // The using keeps the server alive until after the finally block has disposed the
            // device.
            using var server = new DdcpServer(new VltDrive(), "127.0.0.1", 0).Start();
            var device = API0.DeviceConnector.ConnectToDevice("127.0.0.1", TransportLayer.DdcpOverTcp, server.Port, ping: false);
            try
            {
                // Parameter 122 reads 400, the same value VariableTests reads through API1.
                var value = device.VariableService.GetVariableValue(new API.Common.DeviceReference((ushort)122));
                var menu = device.DataModel.GetRootMenu();

                Assert.Equal(400, value.Value.ValueAsDouble);
                Assert.Equal("Load and Motor", menu[0].Text);
            }
            finally
            {
                API0.DeviceConnector.DisposeDevice(device);
            }
        }
#pragma warning restore CS0618
    }
}
