/*
 * Declares a network interface's name, IP address, and usable and up flags.
 */
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.NetworkInformation
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface INetworkInterface
  {
    string   Name      { get; }
    string   IpAddress { get; }
    bool     IsUsable  { get; }
    bool     IsUp      { get; }
  }
}
