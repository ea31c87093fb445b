/*
 * Declares a disposable UDP client that is tied to an endpoint: Listen takes an endpoint address
 * and port besides the local port, Transmit takes only data with no per-call target, and
 * DataReceived passes the sender and the received bytes.
 */
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Threading.Tasks;
using System;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Sockets
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public delegate void EndPointUdpDataReceived(ISharedUdpClient sender, byte[] data);

  // ReSharper disable once InconsistentNaming
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface ISharedUdpClient : IDisposable
  {
    void Listen(int port, CancellationToken cancellationToken, string endPointIp, int endPointPort, INetworkInterface interInterface = null);
    void Transmit(byte[] data);
    bool IsInitialized();

    EndPointUdpDataReceived DataReceived { get; set; }
  }
}
