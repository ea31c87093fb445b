/*
 * Lists the machine's network interfaces as platform interface objects. GetNetworkInterfaces walks
 * every native interface and converts each one, including interfaces that are down or have no IPv4
 * address, so callers filter with IsUsable. Each call builds a new list, so the result reflects
 * adapter state at call time.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace GARDEZO.Platform.NetworkInformation
{
    public static class NetworkInterfaceFinder
    {
        private static Core.Platform.NetworkInformation.INetworkInterface ConvertNetworkInterface(System.Net.NetworkInformation.NetworkInterface nativeInterface)
        {
            UnicastIPAddressInformation unicastNativeIp = null;
            // The loop keeps overwriting, so when there are several IPv4 unicast addresses the
            // last one listed wins. IPv6 addresses are ignored, and an interface with no IPv4
            // address gets a null IpAddress.
            foreach (var ip in nativeInterface.GetIPProperties().UnicastAddresses)
            {
                if(ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)

                {
                    unicastNativeIp = ip;
                }
            }
            return new NetworkInterface
            {
                Name = nativeInterface.Name,
                IpAddress = unicastNativeIp != null ? unicastNativeIp.Address.ToString() : null,
                IsUp = nativeInterface.OperationalStatus == OperationalStatus.Up
            };
        }

        public static IList<Core.Platform.NetworkInformation.INetworkInterface> GetNetworkInterfaces()
        {
            List<Core.Platform.NetworkInformation.INetworkInterface> interfaceList = new List<Core.Platform.NetworkInformation.INetworkInterface>();
            foreach (var nativeInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                interfaceList.Add(ConvertNetworkInterface(nativeInterface));
            }
            return interfaceList;
        }
    }
}
