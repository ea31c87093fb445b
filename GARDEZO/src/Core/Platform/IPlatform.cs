/*
 * Declares a set of platform services, each reached through one property: ping, network
 * interfaces, sockets, task and timer factories, the current task, MD5 hashing, file opening and
 * database connections.
 */
using GARDEZO.Core.Platform.Data;
using GARDEZO.Core.Platform.IO;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Security.Cryptography;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Platform.Timers;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface IPlatform
  {
    IPing Ping { get; }
    IList<INetworkInterface> NetworkInterfaces { get; }
    ISocketFactory Sockets { get; }
    ITaskFactory Tasks { get; }
    ICurrentTask CurrentTask { get; }
    ITimerFactory Timers { get; }
    IMD5 MD5 { get; }
    IFileFactory Files { get; }
    IDbConnectionFactory DatabaseConnections { get; }
  }
}
