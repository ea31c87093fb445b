/*
 * Implements file-system commands as request/reply exchanges on protocol message 0x65. Each public
 * method packs its arguments with CustomBitConverter and hands them to SendFileObjectMessage. That
 * method prefixes the command byte and, when one is given, the file handle, then picks the send
 * mode and checks the reply. A reply is accepted only when its first byte echoes the command and
 * its second byte, the status, is zero; any bytes after those two come back as the payload.
 * OpenFile yields the handle byte that ReadFile, WriteFile and CloseFile then pass in.
 */
#region Using Directives

using System;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Device.Base.Transport;

#endregion

namespace GARDEZO.Device.V100.Transport
{
    public class V100FileSystemObject : V100MessageTransportServiceBase, Core.Transport.HMI.Object.IFileSystemObject
    {
        /// <summary>
        /// Command codes sent as the first byte of every request and expected back as the first
        /// byte of the reply.
        /// </summary>
        private enum FileObjectCommand
        {
            Open = 0x01,

            Close = 0x02,

            Read = 0x03,

            Write = 0x04,

            Delete = 0x05,

            Rename = 0x06,

            Copy = 0x07,

            Dir = 0x08,

            SetAttrib = 0x09,

            GetAttrib = 0x0A,

            Login = 0x0B,

            Mkdir = 0x0C,

            Rmdir = 0x0D,
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="V100FileSystemObject" /> class.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        public V100FileSystemObject(ISyncDeviceProtocol protocol, ILogger logger, short userId = 0,
                                         ushort maxReplySize = 0x200)
            : base(protocol, logger, userId, maxReplySize)
        {
        }

        /// <summary>
        /// The request is the mode byte followed by the encoded file name, with no handle. On
        /// success the handle is the first payload byte; otherwise handle stays 0.
        /// </summary>
        public bool OpenFile(Core.Transport.HMI.Object.FileOpenMode mode, string fileName, out byte handle, out byte status)
        {
            handle = 0;

            var data = CustomBitConverter.Combine(new[]
            {
                new[] {(byte) mode},
                CustomBitConverter.GetBytes(fileName, true)
            });

            byte[] reply;
            if (!SendFileObjectMessage("OpenFile", null, (byte)FileObjectCommand.Open, out status, out reply, data))
            {
                return false;
            }

            handle = reply[0];
            return true;
        }

        public bool CloseFile(byte handle, out byte status)
        {
            return SendFileObjectMessage("CloseFile", handle, (byte)FileObjectCommand.Close, out status);
        }

        /// <summary>
        /// Arguments are length (2 bytes) then offset (4 bytes), in the byte order IsLittleEndian
        /// selects, sent as a read request. The payload echoes the length at byte 0 and the offset
        /// at byte 2, with file data from byte 6.
        /// </summary>
        public bool ReadFile(byte handle, ushort length, uint offset, out byte[] data, out byte status)
        {
            data = null;

            var arguments = CustomBitConverter.Combine(new[]
            {
                CustomBitConverter.GetBytes(length, IsLittleEndian),
                CustomBitConverter.GetBytes(offset, IsLittleEndian)
            });

            byte[] reply;
            if (!SendFileObjectMessage("ReadFile", handle, (byte)FileObjectCommand.Read, out status, out reply, arguments, MessageType.Read))
            {
                return false;
            }

            // The length the device reports, not the requested one, sizes the returned buffer.
            var parsedLength = CustomBitConverter.ToUInt16(reply, 0, IsLittleEndian);
            data = new byte[parsedLength];

            var parsedOffset = CustomBitConverter.ToUInt32(reply, 2, IsLittleEndian);
            // A reply for a different offset is rejected. Status then still holds the zero status
            // from the exchange.
            if (parsedOffset != offset)
            {
                Logger.Error("ReadFile offset mismatch!");
                return false;
            }

            Buffer.BlockCopy(reply, 6, data, 0, data.Length);
            return true;
        }

        /// <summary>
        /// Arguments are length, offset and then the raw bytes. Length is sent exactly as passed
        /// and is not derived from data.Length.
        /// </summary>
        public bool WriteFile(byte handle, ushort length, uint offset, byte[] data, out byte status)
        {
            var arguments = CustomBitConverter.Combine(new[]
            {
                CustomBitConverter.GetBytes(length, IsLittleEndian),
                CustomBitConverter.GetBytes(offset, IsLittleEndian),
                data
            });

            return SendFileObjectMessage("WriteFile", handle, (byte)FileObjectCommand.Write, out status, arguments);
        }

        public bool DeleteFile(string fileName, out byte status)
        {
            var arguments = CustomBitConverter.GetBytes(fileName, true);
            return SendFileObjectMessage("DeleteFile", null, (byte)FileObjectCommand.Delete, out status, arguments);
        }

        /// <summary>
        /// Both names are encoded one after the other, old name first.
        /// </summary>
        public bool Rename(string oldName, string newName, out byte status)
        {
            var arguments = CustomBitConverter.Combine(new[]
            {
                CustomBitConverter.GetBytes(oldName, true),
                CustomBitConverter.GetBytes(newName, true)
            });

            return SendFileObjectMessage("Rename", null, (byte)FileObjectCommand.Rename, out status, arguments);
        }

        public bool CopyFile(string source, string destination, out byte status)
        {
            var arguments = CustomBitConverter.Combine(new[]
            {
                CustomBitConverter.GetBytes(source, true),
                CustomBitConverter.GetBytes(destination, true)
            });

            return SendFileObjectMessage("CopyFile", null, (byte)FileObjectCommand.Copy, out status, arguments);
        }

        /// <summary>
        /// Arguments are the entry number followed by the encoded directory name. The entire reply
        /// payload is converted to a string and returned as the listing.
        /// </summary>
        public bool DirList(ushort entry, string directory, out string listing, out byte status)
        {
            listing = null;

            var arguments = CustomBitConverter.Combine(new[]
            {
                CustomBitConverter.GetBytes(entry, IsLittleEndian),
                CustomBitConverter.GetBytes(directory, true)
            });

            byte[] reply;
            if (!SendFileObjectMessage("DirList", null, (byte) FileObjectCommand.Dir, out status, out reply, arguments, MessageType.Read))
            {
                return false;
            }

            listing = CustomBitConverter.ToString(reply);

            return true;
        }

        /// <summary>
        /// The request is the mode byte plus the encoded value. Attributes receives the raw reply
        /// payload, or null when the reply carries only command and status.
        /// </summary>
        public bool Login(Core.Transport.HMI.Object.LoginMode mode, string value, out byte[] attributes, out byte status)
        {
            var arguments = CustomBitConverter.Combine(new[]
            {
                new[] {(byte) mode},
                CustomBitConverter.GetBytes(value, true)
            });
            return SendFileObjectMessage("Login", null, (byte) FileObjectCommand.Login, out status,
                out attributes, arguments);
        }

        public bool Mkdir(string name, out byte status)
        {
            var arguments = CustomBitConverter.GetBytes(name, true);
            return SendFileObjectMessage("Mkdir", null, (byte)FileObjectCommand.Mkdir, out status, arguments);
        }

        public bool Rmdir(string name, out byte status)
        {
            var arguments = CustomBitConverter.GetBytes(name, true);
            return SendFileObjectMessage("Rmdir", null, (byte)FileObjectCommand.Rmdir, out status, arguments);
        }

        /// <summary>
        /// Attributes go as a 2-byte value in IsLittleEndian order, placed before the encoded name.
        /// </summary>
        public bool SetFileAttributes(ushort attributes, string name, out byte status)
        {
            var arguments = CustomBitConverter.Combine(new[]
            {
                CustomBitConverter.GetBytes(attributes, IsLittleEndian),
                CustomBitConverter.GetBytes(name, true)
            });
            return SendFileObjectMessage("SetFileAttributes", null, (byte)FileObjectCommand.SetAttrib, out status, arguments);
        }

        /// <summary>
        /// Sent as a read request; attributes receives the payload bytes that follow command and
        /// status.
        /// </summary>
        public bool GetFileAttributes(string name, out byte[] attributes, out byte status)
        {
            var arguments = CustomBitConverter.GetBytes(name, true);
            return SendFileObjectMessage("GetFileAttributes", null, (byte)FileObjectCommand.GetAttrib, out status,
                out attributes, arguments, MessageType.Read);
        }

        /// <summary>
        /// Overload for commands whose reply payload is not needed. It discards the payload through
        /// a throwaway variable.
        /// </summary>
        private bool SendFileObjectMessage(string name, 
                                           byte? fileHandle, 
                                           byte command, 
                                           out byte status, 
                                           byte[] output = null, 
                                           MessageType type = MessageType.WriteWithAnswer)
        {
            byte[] _;
            return SendFileObjectMessage(name, fileHandle, command, out status, out _, output, type);
        }

        /// <summary>
        /// Frames the request as command, optional handle, then arguments, and runs one exchange.
        /// For example, CloseFile with handle 3 sends [0x02, 0x03], while DeleteFile sends [0x05]
        /// followed by the encoded name.
        /// </summary>
        private bool SendFileObjectMessage(string name,
                                           byte? fileHandle,
                                           byte command,
                                           out byte status,
                                           out byte[] input,
                                           byte[] output = null,
                                           MessageType type = MessageType.WriteWithAnswer)
        {
            Logger.InfoWithFormat("Sending File System message {0}, command {1}.", name, command);

            // A null argument block becomes empty, so the copy and length arithmetic below need no
            // null checks.
            if (output == null)
            {
                output = new byte[0];
            }

            input = null;

            byte[] data;
            // With a handle the frame reserves two leading bytes (command, handle). Without one,
            // only the command byte precedes the arguments.
            if (fileHandle != null)
            {
                data = new byte[2 + output.Length];
                data[1] = fileHandle.Value;
                Buffer.BlockCopy(output, 0, data, 2, output.Length);
            }
            else
            {
                data = new byte[1 + output.Length];
                Buffer.BlockCopy(output, 0, data, 1, output.Length);
            }

            data[0] = command;
                
            IDeviceProtocolMessage reply;
            // Read uses SendRead and WriteWithAnswer uses SendWriteWithResponse. Any other type is
            // sent with SendWrite and reported as success with status 0 and no payload, since no
            // reply is awaited.
            switch (type)
            {
                case MessageType.Read:
                    Protocol.SendRead(new DeviceProtocolMessage(0x65, data), out reply);
                    break;

                case MessageType.WriteWithAnswer:
                    Protocol.SendWriteWithResponse(new DeviceProtocolMessage(0x65, data), out reply);
                    break;

                default:
                    status = 0;
                    Protocol.SendWrite(new DeviceProtocolMessage(0x65, data));
                    return true;
            };

            // Parse
            byte replyFunction;
            ParseResponse(reply.Data, out replyFunction, out status);
            // A mismatched command echo or any nonzero status fails the call. Status still carries
            // the device's value back to the caller.
            if (command != replyFunction || status != 0)
            {
                LogError(name, string.Format("Status={0}", status));
                return false;
            }

            // Get data if present
            var parameterLength = reply.Data.Length;
            // Bytes beyond the two header bytes form the payload. For a reply of exactly two
            // bytes, input stays null.
            if (parameterLength > 2)
            {
                input = new byte[parameterLength - 2];
                Buffer.BlockCopy(reply.Data, 2, input, 0, input.Length);
            }

            return true;
        }

        /// <summary>
        /// Reads the command echo and the status from the first two bytes of a reply, starting at
        /// offset.
        /// </summary>
        private static void ParseResponse(byte[] data, out byte command, out byte status, int offset = 0)
        {
            command = data[offset];
            status = data[offset + 1];
        }
    }
}
