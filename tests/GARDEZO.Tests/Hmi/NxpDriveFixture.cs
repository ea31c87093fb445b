using System;
using System.Collections.Generic;
using Drive.Stub.Hmi;
using GARDEZO.API;
using GARDEZO.Core.Drive;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// One stand-in NXP drive behind its TCP port (65381, fixed by the library), shared by the HMI tests.
    /// </summary>
    public class NxpDriveFixture : IDisposable
    {
        public NxpDriveFixture()
        {
            Profile = new NxpProfile();
            Server = new HmiTcpServer(Profile.Model);
            Server.Start();
        }

        public NxpProfile Profile { get; }

        public HmiTcpServer Server { get; }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>
    /// The HMI tests share the drive's port and the API's single connector, so they run one at a time.
    /// </summary>
    [CollectionDefinition(Name)]
    public class HmiCollection : ICollectionFixture<NxpDriveFixture>
    {
        public const string Name = "HMI drive";
    }

    /// <summary>
    /// Connects API1 to the stand-in drive over each HMI transport.
    /// </summary>
    public static class Connect
    {
        public static IDrive OverTcp()
        {
            return API1.DeviceConnector.ConnectToDevice("127.0.0.1", TransportLayer.HmiOverTcp, ping: false);
        }

        public static IDrive OverCan(NxpProfile profile)
        {
            return API1.DeviceConnector.ConnectToDevice(new HmiCanAdapter(profile.Model), 1);
        }

        public static IDrive OverSerial(NxpProfile profile)
        {
            return API1.DeviceConnector.ConnectToDevice(new HmiSerialLink(profile.Model), TransportLayer.HmiOverSerial);
        }

        public static void Dispose(IDrive drive)
        {
            API1.DeviceConnector.DisposeDevice(drive);
        }
    }
}
