/*
 * Runs datalogger sessions over the data mode packet: open, close, version, status, control and
 * path requests all go through one private sender. The sender builds a frame of command byte,
 * optional handle byte and argument bytes, then sends it with the protocol call chosen by the
 * message type. It checks that the reply echoes the command with an accepted status before
 * returning any further bytes as payload. OpenConnection yields the handle that CloseConnection,
 * GetStatusInfo, SendControlCommand and GetPath take afterwards.
 */
using System;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Device.V100.Transport
{
    public class V100DataloggerObject : V100MessageTransportServiceBase, IDataloggerObject
    {
        private enum DataLoggerCommand
        {
            DlCmdVersion = 0x00,

            DlCmdOpen = 0x0A,
            DlCmdClose = 0x0B,
            DlCmdGetpath = 0x0C,
            DlCmdControl = 0x0D,
            DlCmdStatus = 0x0E,
        }

        public V100DataloggerObject(ISyncDeviceProtocol protocol, ILogger logger, short userId = 0, ushort maxReplySize = 512)
            : base(protocol, logger, userId, maxReplySize)
        {
        }

        public bool OpenConnection(byte number, out byte status, out byte handle)
        {
            handle = 0;
            byte[] answer;
            if (!SendDataloggerMessage("OpenConnection", null, (byte)DataLoggerCommand.DlCmdOpen, out status, out answer, new []{number}))
            {
                return false;
            }

            // The handle is the first payload byte, after the echoed command and status.
            handle = answer[0];
            return true;
        }

        public bool CloseConnection(out byte status, byte handle)
        {
            // Close sends only the command and the handle, with no argument bytes.
            return SendDataloggerMessage("CloseConnection", handle, (byte)DataLoggerCommand.DlCmdClose, out status);
        }

        public bool GetVersion(out byte version, out byte revision)
        {
            revision = 0;
            byte[] answer;
            // Version sends no handle. Its status byte is returned as the version, which works
            // because the sender accepts a nonzero status for this command.
            if (!SendDataloggerMessage("GetVersion", null, (byte)DataLoggerCommand.DlCmdVersion, out version, out answer))
            {
                return false;
            }

            // revision is the first payload byte.
            revision = answer[0];
            return true;
        }

        public bool GetStatusInfo(byte handle, byte command, byte additionalParameters, out byte status, out byte[] answer)
        {
            return SendDataloggerMessage("GetStatusInfo", handle, (byte)DataLoggerCommand.DlCmdStatus, out status, out answer, new[] { command, additionalParameters });
        }

        public bool SendControlCommand(byte handle, byte command, byte additionalParameters, out byte status)
        {
            return SendDataloggerMessage("SendControlCommand", handle, (byte)DataLoggerCommand.DlCmdControl, out status, new[] { command, additionalParameters });
        }

        public bool GetPath(byte handle, byte command, out byte status, out string path)
        {
            path = null;
            byte[] answer;
            if (!SendDataloggerMessage("GetPath", handle, (byte)DataLoggerCommand.DlCmdGetpath, out status, out answer, new[] { command }))
            {
                return false;
            }
            // The payload after command and status is converted to the path by
            // CustomBitConverter.ToString.
            path = CustomBitConverter.ToString(answer);
            return true;
        }

        /// <summary>
        /// Overload for commands whose reply payload is not needed; it discards that payload.
        /// </summary>
        private bool SendDataloggerMessage(string name, byte? handle, byte command, out byte status, byte[] output = null, MessageType type = MessageType.WriteWithAnswer)
        {
            return SendDataloggerMessage(name, handle, command, out status, out _, output, type);
        }

        private bool SendDataloggerMessage(string name, byte? handle, byte command, out byte status,out byte[] input, byte[] output = null, MessageType type = MessageType.WriteWithAnswer)
        {
            Logger.InfoWithFormat("Sending Datalogger message {0}, command {1}.", name, command);

            // A missing argument array is treated as empty so the copies below work.
            if (output == null)
            {
                output = new byte[] {  };
            }
            input = null;
            byte[] data;
            // With a handle the frame is command, handle, arguments; without one it is command,
            // arguments. For example, handle 5 with arguments 01 02 for command 0x0E gives 0E 05
            // 01 02.
            if (handle != null)
            {
                var handleValue = handle.Value;
                data = new byte[2 + output.Length];
                data[1] = handleValue;
                Buffer.BlockCopy(output, 0, data, 2, output.Length);
            }
            else
            {
                data = new byte[1 + output.Length];
                Buffer.BlockCopy(output, 0, data, 1, output.Length);
            }
            data[0] = command;

            IDeviceProtocolMessage answer;
            switch (type)
            {
                case MessageType.Read:
                    Protocol.SendRead(new DeviceProtocolMessage((byte)ProtocolMessagePacket.DataModeObject, data), out answer);
                    break;
                case MessageType.WriteWithAnswer:
                    Protocol.SendWriteWithResponse(new DeviceProtocolMessage((byte)ProtocolMessagePacket.DataModeObject, data), out answer);
                    break;
                // Any other message type is sent without waiting for a reply and reports success
                // with status 0 and null input.
                default:
                    status = 0;
                    Protocol.SendWrite(new DeviceProtocolMessage((byte)ProtocolMessagePacket.DataModeObject, data));
                    return true;
            }

            //respond data = COMMAND(1b), ERROR(1b)
                        
            ParseResponse(answer.Data, out var ansCommand, out status);
            // A reply for another command, or a nonzero status for any command except version, is
            // logged and fails with input left null.
            if (command != ansCommand || (status != 0 && command != (byte)DataLoggerCommand.DlCmdVersion))
            {
                LogError(name);
                return false;
            }

            // A reply holding only command and status is a success with null input.
            if (answer.Data.Length <= 2)
            {
                return true;
            }

            input = new byte[answer.Data.Length - 2];
            Buffer.BlockCopy(answer.Data, 2, input, 0, input.Length);

            return true;

        }

        /// <summary>
        /// Reads the command from data at offset and the status from offset+1.
        /// </summary>
        private static void ParseResponse(byte[] data, out byte command, out byte status, int offset = 0)
        {
            command = data[offset];
            status = data[offset + 1];
        }
    }
}
