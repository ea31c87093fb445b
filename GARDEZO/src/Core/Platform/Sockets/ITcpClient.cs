/*
 * Declares a disposable TCP client that connects to an address and port within a timeout and
 * exposes separate read and write streams, along with a factory that creates such clients.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Sockets
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface ITcpClient : IDisposable
  {
    void Connect(string address, int port, int timeout);
    Stream ReadStream  { get; }
    Stream WriteStream { get; }
  }

  // ReSharper disable once InconsistentNaming
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface ITcpClientFactory
  {
    ITcpClient CreateTcpSocket();
  }
}
