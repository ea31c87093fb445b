/*
 * Declares a disposable UDP client and a factory that makes it or an ISharedUdpClient: Listen
 * starts on a local port with a cancellation token and an optional interface, Transmit names the
 * target address and port on each call, and DataReceived passes the sender, the message and an
 * optional endpoint address.
 */
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Threading.Tasks;
using System;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Sockets
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public delegate void UdpDataReceived(IUdpClient sender, byte[] message, string endPointIp = null);

  // ReSharper disable once InconsistentNaming
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IUdpClient : IDisposable
  {
    void Listen(int port, CancellationToken cancellationToken, INetworkInterface interInterface = null);
    void Transmit(byte[] data, string address, int port);

    UdpDataReceived DataReceived { get; set; }
  }

  // ReSharper disable once InconsistentNaming
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IUdpClientFactory
  {
    IUdpClient CreateUdpSocket();
    ISharedUdpClient CreateSharedUdpSocket();
  }
}
