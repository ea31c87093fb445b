using System;
using System.Linq;
using System.Net.NetworkInformation;
using Drive.Stub.Discovery;
using Drive.Stub.Fc;
using Drive.Stub.Hmi;
using GARDEZO.API;
using GARDEZO.Core.Device.Identification;

namespace GARDEZO.Tests.Discovery
{
    /// <summary>
    /// The test assembly run as a program: "discover" starts the HMI and FC stand-ins with their discovery
    /// responders on 127.0.0.1 and runs Ethernet discovery, printing one line per device found. DiscoveryTests
    /// starts it under "unshare -n" with loopback up; it refuses to run while any interface but loopback exists,
    /// so no broadcast or multicast can reach a real network.
    /// </summary>
    public static class NamespaceDiscoveryHost
    {
        public const string DiscoverCommand = "discover";
        public const string HmiMac = "00:50:C2:00:00:01";
        public const string FcMac = "00:1B:08:00:00:02";
        public const int RefusedExitCode = 3;

        public static int Main(string[] args)
        {
            return args.Length == 1 && args[0] == DiscoverCommand ? Discover() : 1;
        }

        private static int Discover()
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();
            if (interfaces.Any(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                || !interfaces.Any(i => i.OperationalStatus == OperationalStatus.Up))
            {
                Console.Error.WriteLine("Refused: discovery runs only in a network namespace with loopback up; found "
                    + string.Join(", ", interfaces.Select(i => $"{i.Name} ({i.NetworkInterfaceType}, {i.OperationalStatus})")));
                return RefusedExitCode;
            }

            using (var hmi = new HmiTcpServer(new NxpProfile().Model))
            using (var fc = new FcTcpServer(new FcDriveTable()))
            using (var configurator = new ConfiguratorResponder("127.0.0.1", Mac(HmiMac), "NXP drive"))
            using (var ddp = new DdpResponder("127.0.0.1", Mac(FcMac), "FC drive"))
            {
                hmi.Start();
                fc.Start();
                configurator.Start();
                ddp.Start();
                foreach (var found in API1.DeviceConnector.Discover(9000, MediaType.Ethernet))
                {
                    Console.WriteLine(string.Join("|", found.MediaType, found.DeviceType, found.ConnectionString,
                        found.DataLinkIdentification, found.SerialNumber, found.Name));
                }
            }
            Console.Out.Flush();
            // Library tasks may still be winding down; the process is done.
            Environment.Exit(0);
            return 0;
        }

        private static byte[] Mac(string mac)
        {
            return mac.Split(':').Select(b => Convert.ToByte(b, 16)).ToArray();
        }
    }
}
