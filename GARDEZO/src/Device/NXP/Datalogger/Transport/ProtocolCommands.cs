using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Device.NXP.Datalogger.Transport
{
    /// <summary>
    /// HMI objects the NXP datalogger requests go to.
    /// </summary>
    public static class ProtocolCommands
    {
        /// <summary>
        /// Debug object: the datalogger commands and memory reads, whose format depends on its
        /// version (ReadMem, OpenConnection).
        /// </summary>
        public const byte DLog = (byte)TransportObject.NX_DEBUG_OBJECT;

        /// <summary>
        /// Version object: getObjectVersion sends its ReadObjectVersion request (00 01 object).
        /// </summary>
        public const byte FlashObjectInfo = (byte)TransportObject.NX_VERSION_OBJECT;

        /// <summary>
        /// Variable object: SetFirmwareVariable writes function 0, variable id, value, the plain
        /// write of NXVariableObject.
        /// </summary>
        public const byte InitVariable = (byte)TransportObject.NX_VARIABLE_OBJECT;
    }
}
