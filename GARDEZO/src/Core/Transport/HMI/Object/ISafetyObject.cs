/*
 * Declares a handle-based session of safety operations. OpenConnection yields a byte handle, and
 * every other method takes that handle first, so the connection must be opened before any other
 * call and closed with CloseConnection. Each call returns a bool and passes a short status out,
 * whose known codes are listed in SafetyObjectStatusCode. Parameterization, password change and
 * sealed-container sending each come as Start/End pairs that bracket the calls between them.
 */
using System;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface ISafetyObject
    {
        bool OpenConnection(out short status, out byte handle);
        bool CloseConnection(byte handle, out short status);

        bool StartParameterization(byte handle, out short status);
        bool EndParameterization(byte handle, out short status);
        bool StartPasswordChange(byte handle, out short status);
        bool PasswordVerification(byte handle, byte[] hash, out byte result, out short status);
        bool ChangePassword(byte handle, byte user, byte[] hash, out short status);
        bool EndPasswordChange(byte handle, out short status);

        bool TransferContainerSegment(byte handle, byte segmentNumber, byte[] segment, out short status);
        bool TransferCrcSegment(byte handle, byte[] crcSegment, out short status);
        bool RequestCrcCheckResult(byte handle, out byte[] errorInfo, out short status);

        /// <summary>
        /// Each request names the segment it wants and returns that segment's bytes with an isCrc
        /// flag. The sealed variant also takes fromControl.
        /// </summary>
        bool RequestVerificationContainerAndAckPrevious(
            byte handle, byte segmentNumber, out byte[] segment, out bool isCrc, out short status);
        bool RequestSealedContainerAndAckPrevious(
            byte handle, byte segmentNumber, bool fromControl, out byte[] segment, out bool isCrc, out short status);

        bool StartSendingSealedContainer(byte handle, out short status);
        bool EndSendingSealedContainer(byte handle, out short status);
        bool RequestSealingOfContainer(byte handle, out short status);

        bool RequestVseToIdleState(byte handle, out short status);

        bool ReadVersionInfo(byte handle, out byte[] info, out short status);
        bool ReadSafetyInfo(byte handle, out byte[] info, out short status);
        bool ReadSafetyState(byte handle, out byte vseStatus, out short status);
        bool ReadRuntimeMonitoringData(byte handle, out byte[] data, out short status);
        bool ReadActivityLogEntry(byte handle, byte index, out byte[] input, out short status);
        bool ReadActivityLogMask(byte handle, out byte[] input, out short status);
        bool WriteActivityLogMask(byte handle, byte[] output, out byte[] input, out short status);
    }

    /// <summary>
    /// Members are not in numeric order and values reach 236, so a short status converts with a
    /// cast. A code not listed here becomes an unnamed enum value, not an error.
    /// </summary>
    public enum SafetyObjectStatusCode
    {
        Ok = 0,
        Misc = 205,
        Timeout = 206,
        PrmNoSccs = 225,
        InvalidParamContainer = 234,
        Xor = 236,
        NoVseBoard = 163,
        CommunicationRject = 161
    }
}
