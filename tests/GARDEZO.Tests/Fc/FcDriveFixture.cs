using System;
using Drive.Stub.Fc;
using GARDEZO.API;
using GARDEZO.Core.Drive;
using Xunit;

namespace GARDEZO.Tests.Fc
{
    /// <summary>
    /// One stand-in VLT drive behind an FC TCP port of its own (not the default 4000, so no other
    /// test or running stand-in collides with it), shared by the FC tests.
    /// </summary>
    public class FcDriveFixture : IDisposable
    {
        public const int Port = 14000;

        public FcDriveFixture()
        {
            Table = new FcDriveTable();
            Server = new FcTcpServer(Table, "127.0.0.1", Port);
            Server.Start();
        }

        public FcDriveTable Table { get; }

        public FcTcpServer Server { get; }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>
    /// The FC tests share the drive's table, so they run one at a time.
    /// </summary>
    [CollectionDefinition(Name)]
    public class FcCollection : ICollectionFixture<FcDriveFixture>
    {
        public const string Name = "FC drive";
    }

    /// <summary>
    /// Connects API1 to the stand-in drive over TCP, or over a serial line of its own.
    /// </summary>
    public static class Connect
    {
        public static IDrive OverTcp()
        {
            return API1.DeviceConnector.ConnectToDevice("127.0.0.1", TransportLayer.FcOverTcp, FcDriveFixture.Port, ping: false);
        }

        public static IDrive OverSerial(FcDriveTable table)
        {
            return API1.DeviceConnector.ConnectToDevice(new FcSerialLink(table), TransportLayer.FcOverSerial);
        }

        public static void Dispose(IDrive drive)
        {
            API1.DeviceConnector.DisposeDevice(drive);
        }
    }
}
