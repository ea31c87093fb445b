using System;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Common.Utils.Conversion;


namespace GARDEZO.Device.Base.Transport
{
    /// <summary>
    /// Wraps the safety module command set over a device protocol message of type 43. Each command
    /// is a 12-bit code packed with a 4-bit route into one 16-bit word, and success needs both the
    /// reply route and the expected answer code to match.
    /// </summary>
    public class SafetyObject : MessageTransportServiceBase, ISafetyObject
    {
        /// <summary>
        /// Milliseconds passed as the protocol timeout for sealing only. All other commands pass 0
        /// and leave the wait to the protocol.
        /// </summary>
        private const int ExtendedTimeout = 8000;

        public SafetyObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }

        #region Safety Object public interface

        /// <summary>
        /// START PARAMETERIZATION
        /// Orders the VSE GINA product to open an access to parameterization
        /// </summary>
        ///<param name="handle">Communication handle</param>
        ///<param name="status">VSE Answers SAFETY_ANSW_ACK_00H if command start parameterization successful </param>
        public bool StartParameterization(byte handle, out short status)
        {
            return SendSafetyMessage("StartParameterization", handle, Route.ToVse, (short)Command.StartParameterization, MessageType.Read, out status);
        }

        #region Communication management

        /// <summary>
        /// OPEN CONNECTION
        /// Initializes the communication with the VSE GINA product using HMI protocol
        /// </summary>
        /// <param name="status">VSE answers SAFETY_ANSW_OK if answer detected without errors</param>
        /// <param name="handle">Communication handle</param>
        /// <returns></returns>
        public bool OpenConnection(out short status, out byte handle)
        {
            handle = 0x00;
            byte[] input;

            // The session starts on handle 0 and goes to the control route. The handle for every
            // later call is the first payload byte of the reply.
            if (!SendSafetyMessage("OpenConnection", 0x00, Route.ToControl, (short)Command.OpenConnection, MessageType.Read, out status, out input))
                return false;

            // Only reached on success. An OK reply with no payload leaves input null, and this
            // line then throws.
            handle = input[0];
            return true;
        }

        /// <summary>
        /// CLOSE CONNECTION
        /// Closes the communication and release HMI connection, does not restore any settings changes 
        /// made by the connection. All running procedures are aborted by the command.
        /// </summary>
        ///
        /// <param name="handle">Communication handle</param>
        /// <param name="status">VSE answers SAFETY_ANSW_OK if answer detected without errors</param>
        /// <returns></returns>
        public bool CloseConnection(byte handle, out short status)
        {
            return SendSafetyMessage("CloseConnection", handle, Route.ToControl, (short)Command.CloseConnection, MessageType.WriteWithAnswer, out status, new[] { handle });
        }
        #endregion Communication management

        /// <summary>
        /// END PARAMETERIZATION
        /// Orders the VSE GINA product to close the parameterization, sends the VSE the procedure for closing parameterization to the Control Unit. 
        /// Handshake with the product is conducted. Settings may remain open depending on parameters.
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="status">VSE answers "Parameterization end acknowledge (F2h)" if command detected without errors</param>
        /// <returns>True, if operation was successful</returns>
        public bool EndParameterization(byte handle, out short status)
        {
            return SendSafetyMessage("EndParameterization", handle, Route.ToVse, (short)Command.RequestForClosingParameterization, MessageType.WriteWithAnswer, out status);
        }

        #region Password related

        /// <summary>
        /// START PASSWORD CHANGE
        /// Orders the VSE to open the user level access for changing the password
        /// </summary>
        /// <remarks>
        /// VSE acknowledges START PASSWORD CHANGE and requests PASSWORD HASH VALUE TRANSMIT from the service tool may be performed. 
        /// If the user level access is already open, the VSE acknowledges START PASSWORD CHANGE immediately.
        /// </remarks>
        /// <param name="handle">Communication handle</param>
        /// <param name="status">VSE answers "Password change request" acknowledge</param>
        /// <returns></returns>
        public bool StartPasswordChange(byte handle, out short status)
        {
            return SendSafetyMessage("StartPasswordChange", handle, Route.ToVse, (short)Command.PasswordChangeRequest, MessageType.WriteWithAnswer, out status);
        }

        /// <summary>
        /// PASSWORD HASH VALUE TRANSMIT
        /// It is only possible to gain PASSWORD HASH VALUE TRANSMIT with the right password. Otherwise "Access Denied" responded (F9h).
        /// The length of the channel for transmitting PASSWORD HASH VALUE TRANSMIT will be 16 bytes. 
        /// It additionally contains information if the PC is connected to the VSE via cable or online. Default surrender value is 01h, if access not granted to parameters.
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="status">VSE answers "Password transmit acknowledge" (F7h) if command detected without errors</param>
        /// <param name="hash">Sends password hash value to the VSE: byte[16]</param>
        /// <param name="result">Checks which mode was opened:<para/>
        ///  00: Access Denied<para/>
        ///  01: VSE connection through cable<para/>
        ///  02: VSE connection through online network</param>
        /// <returns>True, if operation was successful</returns>
        public bool PasswordVerification(byte handle, byte[] hash, out byte result, out short status)
        {
            result = 0x00;
            byte[] input;

            if (!SendSafetyMessage("PasswordVerification", handle, Route.ToVse, (short)Command.PasswordHashValueTransmit, MessageType.Read, out status, out input, hash))
                return false;

            result = input[0];
            return true;
        }

        /// <summary>
        /// NEW PASSWORD SENT
        /// The service tool sends the new password encrypted through the normal parameter writing command.
        /// The PC SW sends also the number of the user level parameterizer to be replaced.        
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="user">Service = 1, Maintenance = 2, OEM = 3</param>
        /// <param name="hash">Sends new password hash value to the VSE: byte[16]</param>
        /// <param name="status">VSE answers "NEW_PASSWORD_ACCEPTED"(D8h) if command detected without errors.</param>
        /// <returns>True, if operation was successful</returns>
        public bool ChangePassword(byte handle, byte user, byte[] hash, out short status)
        {
            // The payload is one user byte followed by the hash, so the hash must be at most 16
            // bytes or CopyTo throws. A shorter hash leaves the tail bytes zero.
            byte[] output = new byte[17];

            output[0] = user;
            hash.CopyTo(output, 1);

            return SendSafetyMessage("ChangePassword", handle, Route.ToVse, (short)Command.SendNewPassword, MessageType.WriteWithAnswer, out status, output);
        }

        /// <summary>
        /// Orders the VSE GINA product to close the user level access for changing the password
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="status">VSE answers "End password change acknowledge" (DEh) if command detected without errors.</param>
        /// <returns>True, if operation was successful</returns>
        public bool EndPasswordChange(byte handle, out short status)
        {
            return SendSafetyMessage("EndPasswordChange", handle, Route.ToVse, (short)Command.EndPasswordChange, MessageType.WriteWithAnswer, out status);
        }
        #endregion Password related


        /// <summary>
        /// TRANSFER CONTAINER SEGMENT
        /// Write one segment of the container to the VSE. Can only be sent when parameterization has been closed otherwise an error is generated.
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="segmentNumber">Container segment number to be transferred</param>
        /// <param name="segment">Container segment</param>
        /// <param name="status">VSE status (51h=segment accepted, D0h=data corrupted)</param>
        /// <returns>True, if operation was successful</returns>
        public bool TransferContainerSegment(byte handle, byte segmentNumber, byte[] segment, out short status)
        {
            // Segments map onto a command range starting at SegmentTransferStart. For example,
            // segment 1 sends 0x01 and segment 3 sends 0x03. A segmentNumber of 0 gives command 0,
            // which falls outside the range, so GetAnswer throws.
            return SendSafetyMessage("TransferContainerSegment", handle, Route.ToVse, (short)(Command.SegmentTransferStart + (segmentNumber - 1)), MessageType.Read, out status, segment);
        }

        /// <summary>
        /// TRANSMIT CRC
        /// Full verification container is transferred to VSE.
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="crcSegment">See details in FS_Welvovia i/s</param>
        /// <param name="status">VSE status</param>
        /// <returns>True, if operation was successful</returns>
        public bool TransferCrcSegment(byte handle, byte[] crcSegment, out short status)
        {
            if (!SendSafetyMessage("TransferCrcSegment", handle, Route.ToVse, (short)Command.TransmissionOfCrcData, MessageType.Read, out status, crcSegment))
                return false;

            return true;
        }

        /// <summary>
        /// CHECK CRC - READ CRC RESULTS 
        /// The service tool only reads the CRC check result. It verifies the transferred full container with the CRC transferred to VSE. Verification After successful CRC check, write operations can be acknowledged for example writing 0 to container length and CRC. A new container is then uploaded by master by from init state.         
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="errorInfo">See details in FS_Welvovia i/s</param>
        /// <param name="status">VSE answers "CRC check success" or "CRC check error"</param>
        /// <returns>True, if operation was successful</returns>
        public bool RequestCrcCheckResult(byte handle, out byte[] errorInfo, out short status)
        {
            if (!SendSafetyMessage("RequestCrcCheckResult", handle, Route.ToVse, (short)Command.CheckOfCrcData, MessageType.Read, out status, out errorInfo))
                return false;

            return true;
        }

        /// <summary>
        /// TRANSFER VERIFICATION CONTAINER - TRANSFER SEALED CONTAINER
        /// ACKNOWLEDGE VERIFICATION CONTAINER - ACKNOWLEDGE SEALED CONTAINER
        /// With these commands the verification container or the sealed container is requested from the VSE and acknowledged to the VSE, 
        /// which can be used by the service tool for display and/or verification purposes. Acceptance of a container by the service tool is acknowledged by the service tool.
        /// If service tool requests “Transfer SEALED container”, VSE opens reading mode and ordered segment is sent to master. When last segment of container is transferred, 
        /// EOU bit is set from VSE side and VSE opens reading mode again. Then Acknowledge for transferred sealed container is responsibility of master, 
        /// which means that service tool needs to send “End of container reading” command to VSE
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="segmentNumber">The segment number to read</param>
        /// <param name="segment">Container segment</param>
        /// <param name="isCrc">True, if last segment of container was received (container crc is received and container reading is finished)</param>
        /// <param name="status">VSE status (SAFETY_ANSW_SEGMENT_TRANSFER_START_ACKNOWLEDGED_00H, SAFETY_ANSW_SEGMENT_OF_CONTAINER_IS_CORRUPTED_0XD0, SAFETY_ANSW_VSE_DETECTED_ERROR_DURING_SEGMENT_PROCESSING_0XCD)</param>
        /// <returns>True, if operation was successful</returns>
        public bool RequestVerificationContainerAndAckPrevious(byte handle, byte segmentNumber,
            out byte[] segment, out bool isCrc, out short status)
        {
            return SendSafetyContainerRead("RequestVerificationContainerAndAckPrevious", handle, segmentNumber, false, Command.RequestUploadVerificationContainer, out segment, out isCrc, out status);
        }

        /// <summary>
        /// TRANSFER VERIFICATION CONTAINER - TRANSFER SEALED CONTAINER
        /// ACKNOWLEDGE VERIFICATION CONTAINER - ACKNOWLEDGE SEALED CONTAINER
        /// With these commands the verification container or the sealed container is requested from the VSE and acknowledged to the VSE, 
        /// which can be used by the service tool for display and/or verification purposes. 
        /// Acceptance of a container by the service tool is acknowledged by the service tool.
        /// If service tool requests “Transfer SEALED container”, VSE opens reading mode and ordered segment is sent to master. 
        /// When last segment of container is transferred, EOU bit is set from VSE side and VSE opens reading mode again. 
        /// Then Acknowledge for transferred sealed container is responsibility of master, which means that service tool 
        /// needs to send “End of container reading” command to VSE
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="segmentNumber">The segment number to read</param>
        /// <param name="fromControl">True, if container is read from control (otherwise from VSE)</param>
        /// <param name="segment">Container segment</param>
        /// <param name="isCrc">True, if last segment of container was received (container crc is received and container reading is finished)</param>
        /// <param name="status">VSE status (SAFETY_ANSW_SEGMENT_TRANSFER_START_ACKNOWLEDGED_00H, SAFETY_ANSW_SEGMENT_OF_CONTAINER_IS_CORRUPTED_0XD0, SAFETY_ANSW_VSE_DETECTED_ERROR_DURING_SEGMENT_PROCESSING_0XCD)</param>
        /// <returns>True, if operation was successful</returns>
        public bool RequestSealedContainerAndAckPrevious(byte handle, byte segmentNumber, bool fromControl, 
            out byte[] segment, out bool isCrc, out short status)
        {
            // The first segment is preceded by a separate read-sealed-container request. Its
            // segment output is overwritten by the container read that follows.
            if (segmentNumber == 1)
            {
                isCrc = false;
                if (!SendSafetyMessage("RequestReadSealedContainer", handle, fromControl ? Route.ToControl : Route.ToVse,
                    (short)Command.ReadSealedContainer, MessageType.Read, out status, out segment))
                    return false;
            }

            // For segment 1 this sends the upload request itself. Later segments send the
            // acknowledge of the previous one. When the reply is the CRC answer, the readout is
            // closed here and the final status is the close reply's status.
            if (SendSafetyContainerRead("RequestSealedContainerAndAckPrevious", handle, segmentNumber, fromControl, Command.RequestUploadSealedContainer, out segment, out isCrc, out status))
            {
                if (isCrc)
                {
                    return SendSafetyMessage("EndReadingSealedContainer", handle, fromControl ? Route.ToControl : Route.ToVse, (short)Command.RequestForClosingReadout, MessageType.WriteWithAnswer, out status);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// START SENDING SEALED CONTAINER
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="status">VSE answers "Container download acknowledge" if command detected without errors</param>
        /// <returns>True, if operation was successful</returns>
        public bool StartSendingSealedContainer(byte handle, out short status)
        {
            return SendSafetyMessage("StartSendingSealedContainer", handle, Route.ToVse, (short)Command.DownloadRequest, MessageType.WriteWithAnswer, out status);
        }

        /// <summary>
        /// END SENDING SEALED CONTAINER 
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="status">VSE answers "End of download acknowledge" if command detected without errors</param>
        /// <returns>True, if operation was successful</returns>
        public bool EndSendingSealedContainer(byte handle, out short status)
        {
            return SendSafetyMessage("EndSendingSealedContainer", handle, Route.ToVse, (short)Command.RequestForClosingDownload, MessageType.WriteWithAnswer, out status);
        }

        /// <summary>
        /// REQUEST SEALING OF CONTAINER
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="status">VSE answers "SEALED CONTAINER" if command detected without errors</param>
        /// <returns>True, if operation was successful</returns>
        public bool RequestSealingOfContainer(byte handle, out short status)
        {
            return SendSafetyMessage("RequestSealingOfContainer", handle, Route.ToVse, (short)Command.RequestSealing, MessageType.WriteWithAnswer, out status, timeout: ExtendedTimeout);
        }

        /// <summary>
        /// REQUEST VSE TO IDLE STATE
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="status">VSE answers "Ok" if command detected without errors</param>
        /// <returns>True, if operation was successful</returns>
        public bool RequestVseToIdleState(byte handle, out short status)
        {
            return SendSafetyMessage("RequestVseToIdleState", handle, Route.ToControl,
                (short)Command.StopCyclicCommunicationWithVse, MessageType.WriteWithAnswer, out status);
        }

        /// <summary>
        /// READ VSE VERSION INFORMATION
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="info">Version information of VSE:
        /// <para>- Version info byte: 0x00</para>
        /// <para>- VERSION INFORMATION_1 byte</para>
        /// <para>- VERSION INFORMATION_2 byte</para>
        /// <para>- VERSION INFORMATION_3 byte</para>
        /// <para>- VERSION INFORMATION_4 byte</para>
        /// <para>- VERSION INFORMATION_5 byte</para>
        /// <para>The version information consists of:</para>
        /// <para>1.) VSE serial number: (16 byte/16 characters)</para>
        /// <para>- 15 ASCII-characters</para>
        /// <para>- 01 ASCII-filling character</para>
        /// <para>2.) VSE version number: (16 byte/16 characters)</para>
        /// <para>- 15 ASCII-characters</para>
        /// <para>- 01 ASCII-filling character</para></param>
        /// <param name="status">VSE answers "Ok" if command detected without errors</param>
        /// <returns>True, if operation was successful</returns>
        public bool ReadVersionInfo(byte handle, out byte[] info, out short status)
        {
            return SendSafetyMessage("GetVersionInfo", handle, Route.ToControl, (short)Command.ReadVersionInfo, MessageType.Read, out status, out info);
        }

        /// <summary>
        /// READ BASIC SAFETY RELATED VSE INFORMATION
        /// This command enables to read VSE state and used Safety parameter set ID.
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="info">Version information of VSE:
        /// <para>BASIC SAFETY INFORMATION contains the following data:</para>
        /// <para>- CRC check code of complete basic safety information (2 byte)</para>
        /// <para>- VSE state (1 byte)</para>
        /// <para>- Device identification (1 byte)</para>
        /// <para>- Safety version number, CPU_0 (16 byte)</para>
        /// <para>- Safety CRC code (2 byte)</para>
        /// <para>- Safety parameter file version number, CPU_0 (16 byte)</para>
        /// <para>- Safety parameter CRC code (2 byte)</para>
        /// <para>- Safety serial number, CPU_0 (16 byte)</para>
        /// <para>- Safety version number, CPU_1 (16 byte)</para>
        /// <para>- Safety CRC code, CPU_1 (2 byte)</para>
        /// <para>- Safety parameter file version number, CPU_1 (16 byte)</para>
        /// <para>- Safety parameter CRC code, CPU_1 (2 byte)</para>
        /// <para>- Safety serial number, CPU_1 (16 byte)</para></param>
        /// <param name="status">VSE answers "Ok" if command detected without errors</param>
        /// <returns>True, if operation was successful</returns>
        public bool ReadSafetyInfo(byte handle, out byte[] info, out short status)
        {
            return SendSafetyMessage("GetSafetyInfo", handle, Route.ToControl, (short)Command.ReadSafetyInfo, MessageType.Read, out status, out info);
        }

        /// <summary>
        /// READ BASIC SAFETY RELATED VSE STATE INFORMATION
        /// This command enables to read safety state information.
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="vseStatus">VSE status can be one of the following: <para/>
        /// 01h = running<para/>
        /// 02h = idle<para/>
        /// 03h = parameterization<para/>
        /// 04h = sending container<para/>
        /// 05h = sealing<para/>
        /// 06h = report<para/>
        /// 07h = verification<para/>
        /// FFh = unknown yet (Safety device is not ready)</param>
        /// <param name="status">VSE answers "Ok" if command detected without errors</param>
        /// <returns>True, if operation was successful</returns>
        public bool ReadSafetyState(byte handle, out byte vseStatus, out short status)
        {
            vseStatus = 0x00;
            byte[] input;

            if (!SendSafetyMessage("GetSafetyState", handle, Route.ToControl, (short)Command.ReadSafetyState, MessageType.Read, out status, out input))
                return false;

            vseStatus = input[0];
            return true;
        }


        /// <summary>
        /// READ RUNTIME MONITORING DATA
        /// This command enables to read VSE runtime data counter.
        /// </summary>
        /// <param name="handle">Communication handle</param>
        /// <param name="data">Runtime data information of VSE</param>
        /// <param name="status">VSE answers "Ok" if command detected without errors</param>
        /// <returns>True, if operation was successful</returns>
        public bool ReadRuntimeMonitoringData(byte handle, out byte[] data, out short status)
        {
            return SendSafetyMessage("ReadRuntimeMonitoringData", handle, Route.ToControl, (short)Command.ReadRuntimeData, MessageType.Read, out status, out data);
        }
        #endregion Safety Object public interface

        /// <summary>
        /// Maps a raw command code to the status the device must answer with. The two segment
        /// ranges are computed rather than listed.
        /// </summary>
        private static byte GetAnswer(short command)
        {
            // A transfer of segment n is answered with 0x51 + (n - 1). For example, command 0x03
            // expects 0x53.
            if (command >= (short)Command.SegmentTransferStart && command <= (short)Command.SegmentTransferEnd)
                return (byte)(Answer.ReceivedVerificationDataStart + (command - (short)Command.SegmentTransferStart));

            // Acknowledging segment n is command 0x51 + (n - 2), and the reply expects n. For
            // example, command 0x52 acknowledges segment 3, and segment 3 is expected back as
            // status 0x03.
            if (command >= (short)Command.SegmentTransferAckStart && command <= (short)Command.SegmentTransferAckEnd)
                return (byte)((command - (short)Command.SegmentTransferAckStart) + 2);

            // Any code outside both ranges and not in the switch throws NotImplementedException,
            // rather than failing the call.
            return (byte)GetAnswer((Command)command);
        }

        private static Answer GetAnswer(Command command)
        {
            switch (command)
            {
                case Command.PasswordHashValueTransmit:
                    return Answer.PasswordAck;
                case Command.StartParameterization:
                    return Answer.ParameterizationStartAck;
                case Command.RequestForClosingParameterization:
                    return Answer.ParameterizationEndAck;
                case Command.DownloadRequest:
                    return Answer.StartSendingSealedAck;
                case Command.RequestForClosingDownload:
                    return Answer.EndSendingSealedAck;
                case Command.OpenConnection:
                case Command.CloseConnection:
                case Command.ReadVersionInfo:
                case Command.StopCyclicCommunicationWithVse:
                case Command.ReadRuntimeData:
                case Command.ReadSafetyInfo:
                case Command.ReadSafetyState:
                    return Answer.Ok;
                case Command.TransmissionOfCrcData:
                    return Answer.CrcSegmentAck;
                case Command.CheckOfCrcData:
                    return Answer.ContainerIsValid;
                case Command.RequestUploadSealedContainer:
                case Command.RequestUploadVerificationContainer:
                    return Answer.SegmentTransferStartAck;
                case Command.ReadSealedContainer:
                    return Answer.SealedContainerReadRequestAck;
                case Command.RequestForClosingReadout:
                    return Answer.EndReadingSealedAck;
                case Command.PasswordChangeRequest:
                    return Answer.PasswordChangeRequestAck;
                case Command.SendNewPassword:
                    return Answer.NewPasswordAccepted;
                case Command.EndPasswordChange:
                    return Answer.EndPasswordChangeAck;
                case Command.RequestSealing:
                    return Answer.SealingAck;
                case Command.ReadActivityLogRecord:
                    return Answer.ReadActivityLogRecordResp;
                case Command.SetActivityLogRecordMask:
                case Command.GetActivityLogRecordMask:
                    return Answer.ActivityLogRecordMaskResp;
                default:
                    throw new NotImplementedException(string.Format("Answer not defined for command: {0}", command));
            }
        }

        /// <summary>
        /// Reads one container segment. Segment 1 is requested with the upload command. Every later
        /// segment is fetched by acknowledging its predecessor.
        /// </summary>
        private bool SendSafetyContainerRead(string methodName, byte handle, byte segmentNumber, bool fromControl, Command command,
            out byte[] segment, out bool isCrc, out short status)
        {
            Route route = fromControl ? Route.ToControl : Route.ToVse;
            isCrc = false;
            if (segmentNumber == 1)
            {
                return SendSafetyMessage(methodName, handle, route, (short)command, MessageType.Read, out status, out segment);
            }

            // For example, segment 2 sends 0x51 and segment 3 sends 0x52. segmentNumber 0 gives
            // 0x4F, which collides with TransmissionOfCrcData.
            short commandOrStatus = (short)(Command.SegmentTransferAckStart + (segmentNumber - 2));
            if (!SendSafetyMessage(methodName, handle, route, commandOrStatus, MessageType.WriteWithAnswer, out status, out segment))
                return false;

            // The CRC answer marks the end of the container. The device is then told the CRC was
            // received, as a write with no reply.
            if (status == (short)Answer.SegmentTransferCrcAck)
            {
                // Fire-and-forget: this call always returns true and resets status to 0, so the
                // CRC answer code does not reach the caller.
                SendSafetyMessage(methodName, handle, route, (short)Command.ReceivedCrcOfVerificationDataCorrectly, MessageType.Write, out status);
                isCrc = true;
            }

            return true;
        }

        #region ActivityLogRecord_related

        ///<summary>
        /// READ_ACTIVITY_LOG_RECORD command
        ///Read 16 bit activity log record from specified index.
        ///@param[out] character string containing read status and input data length based on output length
        ///  - Answer of command is 2 byte status of status (OK, Command Not Understood)
        ///  - If activity log is empty than Status is OK and input_data_length is 0
        ///  - Else byte input data contains all Activity log records from requested index
        ///  - With output data request all previous log message can be acknowledged.
        /// </summary>       
        public bool ReadActivityLogEntry(byte handle, byte index, out byte[] input, out short status)
        {
            byte[] output = new byte[1];
            output[0] = index;

            return SendSafetyMessage("ReadActivityLogRecord", handle, Route.ToControl, (short)Command.ReadActivityLogRecord, MessageType.Read, out status, out input, output);
        }

        /// <summary>
        /// GET_ACTIVITY_LOG_RECORD_MASK command
        /// Read 19 bit activity log mask settings value.
        /// </summary>
        public bool ReadActivityLogMask(byte handle, out byte[] input, out short status)
        {
            return SendSafetyMessage("ReadActivityLogMask", handle, Route.ToControl, (short)Command.GetActivityLogRecordMask, MessageType.Read, out status, out input);
        }

        /// <summary>
        /// SET_ACTIVITY_LOG_RECORD_MASK command
        /// Set 19 bit activity log mask settings value.
        /// </summary>
        public bool WriteActivityLogMask(byte handle, byte[] output, out byte[] input, out short status)
        {
            return SendSafetyMessage("WriteActivityLogMask", handle, Route.ToControl, (short)Command.SetActivityLogRecordMask, MessageType.WriteWithAnswer, out status, out input, output);
        }
        #endregion ActivityLogRecord_related


        private bool SendSafetyMessage(string name, byte handle, Route to, short command, MessageType type,
                                         out short status, byte[] output = null, int timeout = 0)
        {
            byte[] input;
            return SendSafetyMessage(name, handle, to, command, type, out status, out input, output, timeout);
        }

        private bool SendSafetyMessage(string name, byte handle, Route to, short command, MessageType type,
                                         out short status, out byte[] input, byte[] output = null, int timeout = 0)
        {
            // The command and the route are each formatted as four hex digits for the log.
            Logger.InfoWithFormat("Sending safety message {0}, command 0x{1} to {2} (0x{3}).", name, command.ToString("X4"), to, Convert.ToInt32(to).ToString("X4"));

            if (output == null)
                output = new byte[0];

            input = null;

            // Replies must come back on the matching "from" route. ToVse expects FromVse, and
            // ToControl expects FromControl.
            Route from = Route.FromVse;

            if (to == Route.ToControl)
                from = Route.FromControl;

            // Frame layout: byte 0 is the handle, bytes 1-2 are the packed route and command word,
            // and the payload starts at byte 3.
            byte[] data = new byte[3 + output.Length];

            data[0] = handle;
            CreateCommand(ref data, (byte)to, command);
            Buffer.BlockCopy(output, 0, data, 3, output.Length);

            IDeviceProtocolMessage msgIn;
            if (type == MessageType.Read)
                Protocol.SendRead(new DeviceProtocolMessage(43, data), out msgIn, timeout);
            else if (type == MessageType.WriteWithAnswer)
                Protocol.SendWriteWithResponse(new DeviceProtocolMessage(43, data), out msgIn, timeout);
            else
            {
                // Plain writes get no reply, so status is fixed at 0 and success is assumed.
                status = 0;
                Protocol.SendWrite(new DeviceProtocolMessage(43, data));
                return true;
            }

            byte route;
            OpenCommand(msgIn.Data, out route, out status);

            // The first two reply bytes are the route and status word. input stays null when
            // nothing follows them.
            if (msgIn.Data.Length > 2)
            {
                input = new byte[msgIn.Data.Length - 2];
                Buffer.BlockCopy(msgIn.Data, 2, input, 0, input.Length);
            }

            // The segment CRC answer is accepted for every command, so that the last segment of a
            // container read counts as success.
            if (route == (byte)from && (status == GetAnswer(command) || status == (short)Answer.SegmentTransferCrcAck))
                return true;

            LogError(name, route, status);

            return false;
        }

        /// <summary>
        /// Inverse of CreateCommand. The low nibble is the route and the upper 12 bits are the
        /// command or status. For example, 0x0F2B gives route 0x0B and status 0x0F2.
        /// </summary>
        private void OpenCommand(byte[] data, out byte route, out short commandOrStatus, int offset = 0)
        {
            var cmd = CustomBitConverter.ToInt16(data, offset, IsLittleEndian);
            route = (byte)(cmd & 0x0F);
            // cmd is a short, so a word with the top bit set is sign-extended before masking, and
            // 0xFFF0 as an int keeps only bits 4-15.
            commandOrStatus = (short)((cmd & 0xFFF0) >> 4);
        }

        private void CreateCommand(ref byte[] data, byte route, short commandOrStatus, int offset = 1)
        {
            // Commands wider than 12 bits lose their high bits. For example, route 0x0A with
            // command 0x0FE gives the word 0x0FEA.
            short cmd = (short)((route & 0x0F) + ((commandOrStatus << 4) & 0xFFF0));
            CustomBitConverter.SetBytes(data, offset, cmd, IsLittleEndian);
        }

        private void LogError(string methodName, byte route, short status)
        {
            string routeText;
            // Known route values are shown by name. Anything else is shown as its raw number.
            if (route == (byte)Route.FromControl || route == (byte)Route.FromVse || route == (byte)Route.ToControl ||
                route == (byte)Route.ToVse)
                routeText = ((Route)(route)).ToString();
            else
                routeText = route.ToString();

            string statusText;

            switch (status)
            {
                case 0xCD:
                    statusText = "VSE detected other errors (unknown sub command, wrong subcommand etc.)";
                    break;
                case 0xCE:
                    statusText = "PC did not answer to VSE’s message in given time, e.g. acknowledge received segment of container.";
                    break;
                case 0xE1:
                    statusText = "Parameterization error.";
                    break;
                case 0xEA:
                    statusText = "Error during check of data container.";
                    break;
                case 0xEC:
                    statusText = "Received data with error. Corrupted message detected.";
                    break;
                default:
                    statusText = "0x" + status.ToString("X4");
                    break;
            }

            LogError(string.Format("{0}, route={1}, status={2}", methodName, routeText, statusText), null);
        }

        /// <summary>
        /// Wire codes are 12-bit values. The segment transfer range 0x01-0x4E and the acknowledge
        /// range 0x51-0x9E each allow up to 78 segments.
        /// </summary>
        private enum Command
        {
            SegmentTransferStart = 0x0001,
            SegmentTransferEnd = 0x004E,
            TransmissionOfCrcData = 0x004F,
            CheckOfCrcData = 0x00F0,
            ReceivedCrcOfVerificationDataCorrectly = 0x009F,
            RequestForClosingDownload = 0x00DD,
            DownloadRequest = 0x00DF,
            RequestForClosingReadout = 0x00F2,
            RequestForClosingParameterization = 0x00F3,
            RequestUploadSealedContainer = 0x00F4,
            RequestUploadVerificationContainer = 0x00F6,
            ReadSealedContainer = 0x00F8,
            PasswordHashValueTransmit = 0x00F9,
            StartParameterization = 0x00FE,
            SegmentTransferAckStart = 0x0051,
            SegmentTransferAckEnd = 0x009E,
            PasswordChangeRequest = 0x00DB,
            SendNewPassword = 0x00D9,
            EndPasswordChange = 0x00D7,
            StopCyclicCommunicationWithVse = 0x00C1,
            ReadRuntimeData = 0x00C2,
            ReadVersionInfo = 0x00C0,
            OpenConnection = 0x00AE,
            CloseConnection = 0x00AF,
            ReadSafetyInfo = 0x00C3,
            ReadSafetyState = 0x00C4,
            RequestSealing = 0x00FC,
            ReadActivityLogRecord = 0x00E8,   //232
            SetActivityLogRecordMask = 0x00E9, //233
            GetActivityLogRecordMask = 0x00EA  //234
        }

        /// <summary>
        /// Several answers reuse command values, such as 0x4F and 0x9F. They are told apart only by
        /// the reply context.
        /// </summary>
        private enum Answer
        {
            ParameterizationStartAck = 0xFD,
            ParameterizationEndAck = 0xF2,
            EndReadingSealedAck = 0xF1,
            PasswordAck = 0xF7,
            StartSendingSealedAck = 0xDE,
            EndSendingSealedAck = 0xDC,
            ReceivedVerificationDataStart = 0x51,
            CrcSegmentAck = 0x9F,
            Ok = 0x00,
            SegmentTransferStartAck = 0x01,
            SealedContainerReadRequestAck = 0xF5,
            SegmentTransferCrcAck = 0x4F,
            ContainerIsValid = 0xFB,
            PasswordChangeRequestAck = 0xDA,
            NewPasswordAccepted = 0xD8,
            EndPasswordChangeAck = 0xD6,
            SealingAck = 0xFA,
            ReadActivityLogRecordResp = 0xE7, //231
            ActivityLogRecordMaskResp = 0xE9  //233
        }

        private enum MessageType
        {
            Read,
            WriteWithAnswer,
            Write
        }

        /// <summary>
        /// Only the low nibble of the frame word carries the route.
        /// </summary>
        private enum Route
        {
            ToControl = 0x00,
            FromControl = 0x01,
            ToVse = 0x0A,
            FromVse = 0x0B
        }
    }
}
