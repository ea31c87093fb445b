/*
 * Runs discovery in a child process started under unshare with a network namespace of its own,
 * then reads the drives found from its standard output, one line per drive with fields split by
 * '|'. Also checks that a brand id block survives writing and reading a software id packet.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GARDEZO.Communication.ConfiguratorClient.Model;
using Xunit;

namespace GARDEZO.Tests.Discovery
{
    /// <summary>
    /// Ethernet discovery (ConfiguratorClient broadcast and DDP multicast) finds the HMI/TCP and FC/TCP stand-ins.
    /// It runs only in a network namespace of its own ("unshare -n", loopback only), in a child process: the
    /// machine's own interfaces never see the broadcast or the multicast. No namespace means a failed test.
    /// </summary>
    public class DiscoveryTests
    {
        [Fact]
        public void DiscoversHmiAndFcDrivesInsideANetworkNamespace()
        {
            var lines = RunInNetworkNamespace();

            // The fields are medium, drive type, address, MAC and serial number, and the FC line
            // adds the name. Single requires exactly one line per MAC.
            var hmi = lines.Single(l => l[3] == NamespaceDiscoveryHost.HmiMac);
            Assert.Equal(new[] { "Ethernet", "NXP", "127.0.0.1" }, hmi.Take(3));
            Assert.Equal(Drive.Stub.Hmi.NxpProfile.SerialNumber, hmi[4]);

            var fc = lines.Single(l => l[3] == NamespaceDiscoveryHost.FcMac);
            Assert.Equal(new[] { "Ethernet", "VLT", "127.0.0.1" }, fc.Take(3));
            Assert.Equal("123456", fc[4]);
            Assert.Equal("FC drive", fc[5]);
        }

        [Fact]
        public void ABrandIdBlockIsReadBackAsABrandId()
        {
            // The brand id block sits between the software id packet and the last trailer. Parsing
            // AllData again must give that block as the trailer.
            var blocks = new SoftwareIdPacket(new BrandIdPacket(new LastTrailerPacket()));

            Assert.IsType<BrandIdPacket>(new SoftwareIdPacket(blocks.AllData).Trailer);
        }

        private static string[][] RunInNetworkNamespace()
        {
            // Uses the running host when the tests run under dotnet, otherwise dotnet from the
            // path.
            var dotnet = Path.GetFileNameWithoutExtension(Environment.ProcessPath) == "dotnet" ? Environment.ProcessPath : "dotnet";
            var start = new ProcessStartInfo("unshare")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            // sh brings up the namespace's loopback, which starts down, then execs dotnet with the
            // test assembly and the discover command, passed as $0, $1 and $2.
            foreach (var argument in new[] { "-n", "--", "sh", "-c", "ip link set lo up && exec \"$0\" \"$1\" \"$2\"",
                dotnet, typeof(NamespaceDiscoveryHost).Assembly.Location, NamespaceDiscoveryHost.DiscoverCommand })
            {
                start.ArgumentList.Add(argument);
            }
            using (var process = Process.Start(start))
            {
                // Standard error is read in the background while standard output is read to its
                // end, so a child that fills either pipe cannot stall both processes.
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "The discovery process did not end.");
                Assert.True(process.ExitCode == 0,
                    $"Discovery in a network namespace could not run (exit {process.ExitCode}): {error.Result}{output}");
                return output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('|')).ToArray();
            }
        }
    }
}
