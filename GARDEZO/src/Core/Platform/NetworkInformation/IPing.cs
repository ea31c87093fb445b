/*
 * Declares sending a ping to a host name or address with a timeout.
 */
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.NetworkInformation
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IPing
  {
    PingReply Send(string hostNameOrAddress, int timeout);
  }
}
