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
            Console.WriteLine($"Stand-in drive on {address}; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
