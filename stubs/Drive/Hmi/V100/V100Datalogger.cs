// Stand-in for the datalogger object of a V100 drive (a device we lack): control and file paths.
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.V100.Transport;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// Datalogger object (0x67): [command, (handle), arguments] → [command, status, data]. 0
    /// version (status = version, then revision); 10 open [number] → handle (status 2: no such
    /// datalogger); 11 close; 12 path [h, 1 settings | 3 newest data file] → path; 13 control [h,
    /// command, parameter] (1 factory defaults, 2 stop, 3 start, 5 reload settings, 6 force
    /// trigger, 7/8 lock/unlock a data file); 14 status [h, 2 → status word(2) | 4 → saved files,
    /// latest file, max files]. The drive has datalogger 1, logging to /dlog.
    /// </summary>
    public class V100Datalogger : IHmiObject
    {
        public const string Directory = "/dlog";
        public const byte Version = 2;
        public const byte Revision = 1;
        private const byte GetVersion = 0x00;
        private const byte Open = 0x0A;
        private const byte Close = 0x0B;
        private const byte GetPath = 0x0C;
        private const byte Control = 0x0D;
        private const byte Status = 0x0E;
        private const byte NoDatalogger = 0x02;
        private const byte InvalidHandle = 0x02;
        private const byte InvalidControl = 0x03;
        private const byte LoggerHandle = 3;
        private const ushort RunningBit = 0x0001;
        private const byte MaxFiles = 4;

        private readonly V100FileSystem _files;
        private readonly byte[] _factorySettings;
        private bool _open;

        public V100Datalogger(V100FileSystem files, byte[] factorySettings)
        {
            _files = files;
            _factorySettings = factorySettings;
            _files.Add(SettingsPath, factorySettings);
        }

        public byte Number => (byte)ProtocolMessagePacket.DataModeObject;

        public string SettingsPath => Directory + "/settings1.vdb";

        /// <summary>Number of the newest data file (dataN.vbn), 0 for none.</summary>
        public byte LatestFile { get; set; }

        public bool Running { get; private set; }

        /// <summary>True while a session is open on the datalogger.</summary>
        public bool IsOpen => _open;

        public int Reloads { get; private set; }

        public byte[] Handle(MessageType type, byte[] data)
        {
            var command = data[0];
            if (command == GetVersion)
            {
                return new[] { command, Version, Revision };
            }
            if (command == Open)
            {
                if (data[1] != 1)
                {
                    return new[] { command, NoDatalogger };
                }
                _open = true;
                return new[] { command, V100Status.Ok, LoggerHandle };
            }
            if (!_open || data[1] != LoggerHandle)
            {
                return new[] { command, InvalidHandle };
            }
            switch (command)
            {
                case Close:
                    _open = false;
                    return new[] { command, V100Status.Ok };
                case GetPath:
                    var path = data[2] == 1 ? SettingsPath : data[2] == 3 && LatestFile != 0 ? Directory + "/data" + LatestFile + ".vbn" : null;
                    return path == null
                        ? new[] { command, InvalidControl }
                        : CustomBitConverter.Combine(new[] { command, V100Status.Ok }, CustomBitConverter.GetBytes(path, true));
                case Control:
                    switch (data[2])
                    {
                        case 1:
                            _files.Add(SettingsPath, _factorySettings);
                            break;
                        case 2:
                            Running = false;
                            break;
                        case 3:
                            Running = true;
                            break;
                        case 5:
                            Reloads++;
                            break;
                        case 6:
                        case 7:
                        case 8:
                            break;
                        default:
                            return new[] { command, InvalidControl };
                    }
                    return new[] { command, V100Status.Ok };
                case Status:
                    if (data[2] == 2)
                    {
                        return CustomBitConverter.Combine(new[] { command, V100Status.Ok },
                            CustomBitConverter.GetBytes(Running ? RunningBit : (ushort)0, false));
                    }
                    return data[2] == 4
                        ? new[] { command, V100Status.Ok, LatestFile, LatestFile, MaxFiles }
                        : new[] { command, InvalidControl };
                default:
                    return new[] { command, InvalidControl };
            }
        }
    }
}
