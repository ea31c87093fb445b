// Stand-in for the LCP file-transfer port of a VLT drive (TCP 5002) that the app's FileTransferProtocol talks to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using GARDEZO.Common.Utils.Conversion;

namespace Drive.Stub.FileTransfer
{
    /// <summary>
    /// Holds files by type and number in memory. Every telegram has a 16-byte little-endian header:
    /// opcode (2), file id (1), file type (1), sequence number (4), status (4), payload length (4);
    /// the payload follows. After a write start the client streams the file raw, without headers.
    /// </summary>
    public sealed class FileTransferServer : TcpStandInServer
    {
        public const int DefaultPort = 5002;

        /// <summary>
        /// Opcodes, as the app sends them.
        /// </summary>
        public enum Opcode : ushort
        {
            Eot = 0,
            ReadStart = 1,
            ReadContinue = 2,
            WriteStart = 3,
            WriteContinue = 4,
            DeleteFile = 5,
            DeleteAll = 6,
            SetWaitTimeout = 7,
            GetFileSystemStats = 8
        }

        /// <summary>
        /// Status codes, as the app reads them.
        /// </summary>
        public enum Status
        {
            Ok = 0,
            OperationFailed = 1
        }

        private const int HeaderLength = 16;
        /// <summary>
        /// Bytes sent per read-continue answer: header and data fit the app's 2048-byte socket reads, so
        /// each answer reaches it as one frame.
        /// </summary>
        private const int ReadChunkSize = 2048 - HeaderLength;
        /// <summary>
        /// The app writes in blocks of this size and waits for one answer per block.
        /// </summary>
        private const int WriteBlockSize = 32000;
        /// <summary>
        /// Space the file system offers.
        /// </summary>
        public const uint Capacity = 4 * 1024 * 1024;

        /// <summary>
        /// Files by (type, number); guarded by the dictionary itself.
        /// </summary>
        public readonly Dictionary<(byte Type, byte Number), byte[]> Files = new Dictionary<(byte, byte), byte[]>();

        public uint WaitTimeout { get; private set; }

        public FileTransferServer(string address = "127.0.0.1", int port = DefaultPort)
            : base("File transfer", address, port)
        {
        }

        public FileTransferServer Start()
        {
            Listen();
            return this;
        }

        protected override void Serve(TcpClient client)
        {
            var session = new Session();
            try
            {
                var stream = client.GetStream();
                var buffer = new byte[0];
                var chunk = new byte[65536];
                int read;
                while ((read = stream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    buffer = CustomBitConverter.Combine(buffer, chunk.ToByteArray(0, read));
                    buffer = Consume(session, buffer, stream);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The client went away.
            }
        }

        /// <summary>
        /// The state of one connection: the file being read or written.
        /// </summary>
        private sealed class Session
        {
            public (byte Type, byte Number) Key;
            public byte[] Reading;
            public int ReadPosition;
            public byte[] Writing;
            public int Written;
        }

        /// <summary>
        /// Handles every whole telegram (or raw write data) in the buffer; returns what is left.
        /// </summary>
        private byte[] Consume(Session session, byte[] buffer, Stream stream)
        {
            while (true)
            {
                if (session.Writing != null)
                {
                    if (buffer.Length == 0)
                    {
                        return buffer;
                    }
                    var take = Math.Min(buffer.Length, session.Writing.Length - session.Written);
                    Buffer.BlockCopy(buffer, 0, session.Writing, session.Written, take);
                    session.Written += take;
                    buffer = buffer.ToByteArray(take, buffer.Length - take);
                    if (session.Written == session.Writing.Length)
                    {
                        lock (Files)
                        {
                            Files[session.Key] = session.Writing;
                        }
                        session.Writing = null;
                        Send(stream, Opcode.Eot, session.Key, Status.Ok, U32((uint)session.Written));
                    }
                    else if (session.Written % WriteBlockSize == 0)
                    {
                        Send(stream, Opcode.WriteStart, session.Key, Status.Ok, U32((uint)session.Written));
                    }
                    continue;
                }

                if (buffer.Length < HeaderLength)
                {
                    return buffer;
                }
                var payloadLength = buffer.ToInt32(12, true);
                if (buffer.Length < HeaderLength + payloadLength)
                {
                    return buffer;
                }

                var opcode = (Opcode)buffer.ToUInt16(0, true);
                var key = (buffer[3], buffer[2]);
                var payload = buffer.ToByteArray(HeaderLength, payloadLength);
                buffer = buffer.ToByteArray(HeaderLength + payloadLength, buffer.Length - HeaderLength - payloadLength);
                Handle(session, opcode, key, payload, stream);
            }
        }

        private void Handle(Session session, Opcode opcode, (byte Type, byte Number) key, byte[] payload, Stream stream)
        {
            lock (Files)
            {
                switch (opcode)
                {
                    case Opcode.ReadStart:
                        if (!Files.TryGetValue(key, out var file))
                        {
                            Send(stream, opcode, key, Status.OperationFailed, new byte[0]);
                            return;
                        }
                        session.Key = key;
                        session.Reading = file;
                        session.ReadPosition = 0;
                        Send(stream, opcode, key, Status.Ok, U32((uint)file.Length));
                        return;
                    case Opcode.ReadContinue:
                        if (session.Reading == null)
                        {
                            Send(stream, opcode, key, Status.OperationFailed, new byte[0]);
                            return;
                        }
                        var size = Math.Min(ReadChunkSize, session.Reading.Length - session.ReadPosition);
                        var data = session.Reading.ToByteArray(session.ReadPosition, size);
                        session.ReadPosition += size;
                        var last = session.ReadPosition == session.Reading.Length;
                        Send(stream, last ? Opcode.Eot : Opcode.ReadContinue, key, Status.Ok, data);
                        if (last)
                        {
                            session.Reading = null;
                        }
                        return;
                    case Opcode.WriteStart:
                        var length = payload.ToInt32(0, true);
                        if (length < 0 || length + UsedSpace - (Files.TryGetValue(key, out var old) ? old.Length : 0) > Capacity)
                        {
                            Send(stream, opcode, key, Status.OperationFailed, new byte[0]);
                            return;
                        }
                        session.Key = key;
                        session.Writing = new byte[length];
                        session.Written = 0;
                        Send(stream, opcode, key, Status.Ok, new byte[0]);
                        if (length == 0)
                        {
                            Files[key] = session.Writing;
                            session.Writing = null;
                        }
                        return;
                    case Opcode.DeleteFile:
                        Send(stream, opcode, key, Files.Remove(key) ? Status.Ok : Status.OperationFailed, new byte[0]);
                        return;
                    case Opcode.DeleteAll:
                        var count = Files.Count;
                        Files.Clear();
                        Send(stream, opcode, key, Status.Ok, new[] { (byte)count });
                        return;
                    case Opcode.SetWaitTimeout:
                        WaitTimeout = payload.Length >= 4 ? CustomBitConverter.ToUInt32(payload, 0, true) : 0;
                        Send(stream, opcode, key, Status.Ok, new byte[0]);
                        return;
                    case Opcode.GetFileSystemStats:
                        Send(stream, opcode, key, Status.Ok, CustomBitConverter.Combine(new[] { (byte)Files.Count }, U32(UsedSpace), U32(Capacity)));
                        return;
                    default:
                        Send(stream, opcode, key, Status.OperationFailed, new byte[0]);
                        return;
                }
            }
        }

        private uint UsedSpace => (uint)Files.Values.Sum(f => f.Length);

        private static void Send(Stream stream, Opcode opcode, (byte Type, byte Number) key, Status status, byte[] payload)
        {
            var telegram = new byte[HeaderLength + payload.Length];
            telegram.SetBytes(0, (ushort)opcode, true);
            telegram[2] = key.Number;
            telegram[3] = key.Type;
            telegram.SetBytes(8, (int)status, true);
            telegram.SetBytes(12, payload.Length, true);
            payload.CopyTo(telegram, HeaderLength);
            stream.Write(telegram, 0, telegram.Length);
        }

        private static byte[] U32(uint value) => CustomBitConverter.GetBytes(value, true);
    }
}
