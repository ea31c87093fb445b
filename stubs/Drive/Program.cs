// Stand-in for a frequency-converter drive (a device we lack): serves the drive protocols on loopback.
using System;
using System.Threading;

namespace Drive.Stub
{
    /// <summary>
    /// Starts every protocol server of the stand-in drive on one address and runs until stopped.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : "127.0.0.1";
            // Each protocol adds its server here.
            new Hmi.HmiTcpServer(new Hmi.NxpProfile().Model, address).Start();
            new Hmi.HmiTcpServer(new Hmi.V100.V100Profile().Model, address, Hmi.V100.V100Profile.TcpPort).Start();
            new Fc.FcTcpServer(new Fc.FcDriveTable(), address).Start();
            new Ddcp.DdcpServer(new Ddcp.VltDrive(), address).Start();
            new FileTransfer.FileTransferServer(address).Start();
            new Vsp.VspServer(new Hmi.NxpProfile().Model).Start();
            new Discovery.ConfiguratorResponder(address, new byte[] { 0x00, 0x50, 0xC2, 0, 0, 1 }, "NXP drive").Start();
            new Discovery.DdpResponder(address, new byte[] { 0x00, 0x1B, 0x08, 0, 0, 2 }, "FC drive", address).Start();
            Console.WriteLine($"Stand-in drive on {address}; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
