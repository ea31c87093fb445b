/*
 * Assigns a number to each transport object; the values are explicit and not in declaration order.
 */
namespace GARDEZO.Core.Transport.HMI.Object
{
    public enum TransportObject
    {
        /// <summary>
        /// The NX_ members and VSE_SAFETY_OBJECT lie between 0x1 and 0x38. The others start at 0x64
        /// (100), with the test objects at 0xC8 to 0xCA (200 to 202).
        /// </summary>
        NX_SERIAL_CHANNEL_OBJECT           = 0x1,
        NX_MEASURE_OBJECT                  = 0x3,
        /// <summary>
        /// NX_DEBUG_OBJECT 0x5 is listed before NX_VFS_OBJECT 0x4, so sorted order differs from
        /// source order.
        /// </summary>
        NX_DEBUG_OBJECT                    = 0x5,
        NX_VFS_OBJECT                      = 0x4,
        NX_MEASURED_VALUES_OBJECT          = 0x8,
        NX_INIT_OBJECT                     = 0xA,
        NX_VARIABLE_OBJECT                 = 0xB,
        NX_PARAMETER_SET_TRANSFER_OBJECT   = 0xC,
        NX_PARAMETER_DEFINITION_OBJECT     = 0x10,
        NX_APPLICATION_NAME_OBJECT         = 0x11,
        NX_ACTIVE_FAULT_CODE_OBJECT        = 0x12,
        NX_FAULT_HISTORY_DATA_OBJECT       = 0x13,
        NX_FB_PDO_OBJECT                   = 0x15,
        NX_FB_PDI_OBJECT                   = 0x16,
        NX_IO_MANAGER_OBJECT               = 0x18,
        NX_IO_VARIABLE_OBJECT              = 0x19,
        NX_DIGITAL_OUT_OBJECT              = 0x1C,
        NX_DIGITAL_IN_OBJECT               = 0x1D,
        NX_ANALOG_OUT_OBJECT               = 0x1E,
        NX_ANALOG_IN_OBJECT                = 0x1F,
        NX_HW_IO_OBJECT                    = 0x21,
        NX_MENU_INDEX_OBJECT               = 0x22,
        NX_VARIABLE_DEFINITION_OBJECT      = 0x23,
        NX_REFERENCE_DEFINITION_OBJECT     = 0x24,
        NX_NAVIGATION_DEFINITION_OBJECT    = 0x25,
        NX_VERSION_OBJECT                  = 0x28,
        NX_SC_CONTROL_PLACE_OBJECT         = 0x2A,
        VSE_SAFETY_OBJECT                  = 0x2B,
        NX_SYSTEM_PARAMETER_OBJECT         = 0x34,
        NX_SYSTEM_VARIABLE_OBJECT          = 0x38,
        KEYPAD_OBJECT                      = 0x64,
        FILE_OBJECT                        = 0x65,
        DATATABLE_OBJECT                   = 0x66,
        DATALOGGER_OBJECT                  = 0x67,
        PLC_OBJECT                         = 0x68,
        DATA_ACCESS_OBJECT                 = 0x69,
        TOOL_OBJECT                        = 0x6A,

        /// <summary>
        /// The numbers 0x6C and 0x6D, between FBI_OBJECT and ETHERNET_OBJECT, have no members.
        /// </summary>
        FBI_OBJECT                         = 0x6B,
        ETHERNET_OBJECT                    = 0x6E,

        STO_IO_OBJECT                      = 0x6F,

        POWER_UNIT_OBJECT                  = 0x78,
        POWER_BUS_MSG_HANDLER_OBJECT       = 0x79,
        FILE_RELAY_OBJECT                  = 0x82,
        
        TEST_OBJECT                        = 0xC8,
        DTBL_TEST_OBJECT                   = 0xC9,
        TEST_OBJECT_2                      = 0xCA,

        /// <summary>
        /// 0x3E8 is 1000, the only value above 255, so it does not fit byte parameters such as
        /// IVersionObject.GetVersion's objectNumber. An unchecked cast to byte would give 232.
        /// </summary>
        INTERNAL_STO                       = 0x3E8
    }
}
