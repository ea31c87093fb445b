using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Sockets
{
  /// <summary>
  /// Creates the TCP and UDP sockets of a platform.
  /// </summary>
  [ComVisible(true)]
  public interface ISocketFactory : ITcpClientFactory, IUdpClientFactory
  {
  }
}
