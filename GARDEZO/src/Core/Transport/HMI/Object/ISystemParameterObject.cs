/*
 * Reads and writes system parameters by short index. Reads also take a ushort data type, and
 * values travel as IVariableValue. SysParId names the known indexes.
 */
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface ISystemParameterObject
    {
        bool GetParameter(short index, ushort dataType, out IVariableValue value);
        bool SetParameter(short index, IVariableValue value);
    }

    /// <summary>
    /// These values are ints, so pass them as, for example, (short)SysParId.SP_CONTRAST, which
    /// gives 5. Unknown is 0 and is also the default of an unset field.
    /// </summary>
    public enum SysParId
    {
        Unknown                            = 0x0000,
        SP_APPLICATION_PARAMETER           = 0x0001,
        SP_LANGUAGE_PARAMETER              = 0x0002,
        SP_DEFAULT_PAGE_PARAMETER          = 0x0003,
        SP_TIMEOUT_TIME_OF_PANEL           = 0x0004,
        SP_CONTRAST                        = 0x0005,
        SP_DEFAULT_OPERATE_MENU_PAGE       = 0x0006,
        SP_PASSWORD_PARAMETER              = 0x0007,
        /// <summary>
        /// The numbering has gaps: 0x0008, 0x0009, 0x000B to 0x0011 and 0x001D to 0x001F have no
        /// names.
        /// </summary>
        SP_LOAD_FACTORIES                  = 0x000A,
        SP_BACK_LIGHT_TIME                 = 0x0012,
        SP_EDIT_LOCK_PARAMETER             = 0x0013,
        SP_AUTOMATIC_BACKUP                = 0x0014,
        SP_INTERN_BRAKE_RES_PARAMETER      = 0x0015,
        SP_MULTIMONITOR_PAGE_LOCK          = 0x0016,
        SP_HMI_ACK_TIMEOUT                 = 0x0017,
        SP_HMI_RETRY                       = 0x0018,
        SP_FAN_CONTROL_PARAMETER           = 0x0019,
        SP_START_UP_MODE                   = 0x001A,
        SP_CLEAR_MWH_COUNTER               = 0X001B,
        SP_CLEAR_OP_DAY_COUNTER            = 0X001C,
        SP_OPTAF_REMOVE                    = 0X0020,
        SP_SIN_FILTER                      = 0X0021,
        SP_PRECHARGE_MODE                  = 0X0022,

        /// <summary>
        /// The _NXL block runs from 0x03E9 (1001) to 0x03F0 (1008), well apart from the low group.
        /// </summary>
        SP_AIA1MODE_PARAMETER_NXL          = 0x03E9,
        SP_RS485PROTOCOL_PARAMETER_NXL     = 0x03EA,
        SP_RS485SLAVEADDRESS_PARAMETER_NXL = 0x03EB,
        SP_RS485BAUDRATE_PARAMETER_NXL     = 0x03EC,
        SP_RS485STOPBITS_PARAMETER_NXL     = 0x03ED,
        SP_RS485PARITYBITS_PARAMETER_NXL   = 0x03EE,
        SP_RS485COMMTIMEOUT_PARAMETER_NXL  = 0x03EF,
        SP_AIA2MODE_PARAMETER_NXL          = 0x03F0
    }
}
