// Stand-in for the file object of a V100 drive (a device we lack): its files and directories.
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.V100.FileSystem;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// File object (0x65). Requests are [command, (handle), arguments], names NUL-terminated,
    /// numbers big-endian; replies [command, status, data]. 1 open [mode, name] → handle; 2 close;
    /// 3 read [length(2), offset(4)] → length, offset, data (ReadEOF at the end); 4 write [length,
    /// offset, data]; 5 delete; 8 dir [entry(2), directory] → "name size attributes" of the n-th
    /// entry (NotFound past the last); 12 mkdir; 13 rmdir (empty directories only). Paths are
    /// absolute with '/' separators.
    /// </summary>
    public class V100FileSystem : IHmiObject
    {
        private const byte Open = 0x01;
        private const byte Close = 0x02;
        private const byte Read = 0x03;
        private const byte Write = 0x04;
        private const byte Delete = 0x05;
        private const byte Dir = 0x08;
        private const byte Mkdir = 0x0C;
        private const byte Rmdir = 0x0D;

        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        private readonly HashSet<string> _readOnly = new HashSet<string>();
        private readonly SortedSet<string> _directories = new SortedSet<string> { "/" };
        private readonly Dictionary<byte, string> _handles = new Dictionary<byte, string>();
        private byte _nextHandle = 1;

        public byte Number => (byte)TransportObject.FILE_OBJECT;

        /// <summary>
        /// Puts a file on the drive, creating its directories.
        /// </summary>
        public void Add(string path, byte[] content, bool readOnly = false)
        {
            path = Normalize(path);
            for (var parent = Parent(path); !_directories.Contains(parent); parent = Parent(parent))
            {
                _directories.Add(parent);
            }
            _files[path] = content;
            if (readOnly)
            {
                _readOnly.Add(path);
            }
        }

        public byte[] File(string path)
        {
            return _files.TryGetValue(Normalize(path), out var content) ? content : null;
        }

        public bool IsDirectory(string path)
        {
            return _directories.Contains(Normalize(path));
        }

        public byte[] Handle(MessageType type, byte[] data)
        {
            var command = data[0];
            switch (command)
            {
                case Open:
                {
                    var path = Normalize(CustomBitConverter.ToString(data, 2));
                    var exists = _files.ContainsKey(path);
                    if ((FileOpenMode)data[1] == FileOpenMode.Read && !exists || !_directories.Contains(Parent(path)))
                    {
                        return Reply(command, V100Status.NotFound);
                    }
                    if ((FileOpenMode)data[1] == FileOpenMode.Write)
                    {
                        if (_readOnly.Contains(path))
                        {
                            return Reply(command, (byte)FileAccessReturnCodes.Readonly);
                        }
                        _files[path] = new byte[0];
                    }
                    var handle = _nextHandle++;
                    _handles[handle] = path;
                    return Reply(command, V100Status.Ok, handle);
                }
                case Close:
                    return Reply(command, _handles.Remove(data[1]) ? V100Status.Ok : V100Status.NotFound);
                case Read:
                case Write:
                {
                    if (!_handles.TryGetValue(data[1], out var path))
                    {
                        return Reply(command, V100Status.NotFound);
                    }
                    var length = CustomBitConverter.ToUInt16(data, 2, false);
                    var offset = CustomBitConverter.ToUInt32(data, 4, false);
                    var content = _files[path];
                    if (command == Write)
                    {
                        var written = content.Take((int)offset).Concat(CustomBitConverter.ToByteArray(data, 8, length)).ToArray();
                        _files[path] = written.Length >= content.Length ? written : written.Concat(content.Skip(written.Length)).ToArray();
                        return Reply(command, V100Status.Ok);
                    }
                    if (offset >= content.Length)
                    {
                        return Reply(command, (byte)FileAccessReturnCodes.ReadEOF);
                    }
                    var chunk = content.Skip((int)offset).Take(length).ToArray();
                    return CustomBitConverter.Combine(Reply(command, V100Status.Ok), CustomBitConverter.GetBytes((ushort)chunk.Length, false),
                        CustomBitConverter.GetBytes(offset, false), chunk);
                }
                case Delete:
                {
                    var path = Normalize(CustomBitConverter.ToString(data, 1));
                    if (_readOnly.Contains(path))
                    {
                        return Reply(command, (byte)FileAccessReturnCodes.Readonly);
                    }
                    return Reply(command, _files.Remove(path) ? V100Status.Ok : V100Status.NotFound);
                }
                case Dir:
                {
                    var entry = CustomBitConverter.ToUInt16(data, 1, false);
                    var listing = Listing(Normalize(CustomBitConverter.ToString(data, 3)));
                    return entry < listing.Count
                        ? CustomBitConverter.Combine(Reply(command, V100Status.Ok), CustomBitConverter.GetBytes(listing[entry], true))
                        : Reply(command, V100Status.NotFound);
                }
                case Mkdir:
                {
                    var path = Normalize(CustomBitConverter.ToString(data, 1));
                    if (_directories.Contains(path) || _files.ContainsKey(path) || !_directories.Contains(Parent(path)))
                    {
                        return Reply(command, V100Status.Error);
                    }
                    _directories.Add(path);
                    return Reply(command, V100Status.Ok);
                }
                case Rmdir:
                {
                    var path = Normalize(CustomBitConverter.ToString(data, 1));
                    if (path == "/" || !_directories.Contains(path) || Listing(path).Count > 0)
                    {
                        return Reply(command, V100Status.Error);
                    }
                    _directories.Remove(path);
                    return Reply(command, V100Status.Ok);
                }
                default:
                    return Reply(command, V100Status.NotImplemented);
            }
        }

        /// <summary>
        /// Directory entries: subdirectories ("name 0 &lt;DIR&gt;") first, then files ("name size R"
        /// or "RW").
        /// </summary>
        private List<string> Listing(string directory)
        {
            var entries = _directories.Where(path => path != "/" && Parent(path) == directory)
                .Select(path => Name(path) + " 0 <DIR>").ToList();
            entries.AddRange(_files.Keys.Where(path => Parent(path) == directory).OrderBy(path => path)
                .Select(path => Name(path) + " " + _files[path].Length + (_readOnly.Contains(path) ? " R" : " RW")));
            return entries;
        }

        private static byte[] Reply(byte command, byte status, params byte[] data)
        {
            return CustomBitConverter.Combine(new[] { command, status }, data);
        }

        private static string Normalize(string path)
        {
            path = "/" + path.Trim('/');
            return path;
        }

        private static string Parent(string path)
        {
            var slash = path.LastIndexOf('/');
            return slash <= 0 ? "/" : path.Substring(0, slash);
        }

        private static string Name(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
