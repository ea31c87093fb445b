/*
 * Builds the full set of platform services once, in the constructor, and exposes them through
 * properties with private setters. The current-task helper is created before the socket factory
 * because every TCP client from that factory uses it for its post-connect pause. Every service is
 * one shared instance except NetworkInterfaces, which re-enumerates the adapters on every read.
 */
using GARDEZO.Core.Platform;
using GARDEZO.Core.Platform.Data;
using GARDEZO.Core.Platform.IO;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Security.Cryptography;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Platform.Data;
using GARDEZO.Platform.IO;
using GARDEZO.Platform.NetworkInformation;
using System.Collections.Generic;
using GARDEZO.Platform.Security.Cryptography;
using GARDEZO.Platform.Sockets;
using GARDEZO.Platform.Threading.Tasks;
using GARDEZO.Platform.Timers;

namespace GARDEZO.Platform
{
    public class Platform : IPlatform
    {
        public Platform()
        {
            Ping = new Ping();
            CurrentTask = new CurrentTask();
            // Must follow the CurrentTask assignment; if it came earlier, the factory would
            // receive null.
            Sockets = new SocketFactory(CurrentTask);
            Tasks = new TaskFactory();
            Timers = new TimerFactory();
            MD5 = new MD5();
            Files = new FileFactory();
            DatabaseConnections = new DbConnectionFactory();
        }

        public IPing Ping { get; private set; }

        /// <summary>
        /// Virtual so a subclass can supply its own list; the base version builds a fresh list on
        /// every get.
        /// </summary>
        public virtual IList<INetworkInterface> NetworkInterfaces
        {
            get { return NetworkInterfaceFinder.GetNetworkInterfaces(); }
        }

        public ISocketFactory Sockets { get; private set; }
        public ITaskFactory Tasks { get; private set; }
        public ICurrentTask CurrentTask { get; private set; }
        public ITimerFactory Timers { get; private set; }
        public IMD5 MD5 { get; private set; }
        public IFileFactory Files { get; private set; }
        public IDbConnectionFactory DatabaseConnections { get; private set; }
    }
}
