/*
 * Gives names to numeric data table identifiers, backed by int so that a raw table number can be
 * cast to Table and back without loss. Besides single tables, the FIRST/LAST and BEGIN/END members
 * mark the ends of numbered spans. Several members share one value, so a value may carry more than
 * one name.
 */
namespace GARDEZO.Core.DataTable
{
    public enum Table : int
    {
        /// <summary>
        /// Zero is the default of any Table field left unassigned, so an uninitialised table ID
        /// reads as DTBL_NOT_USED_TABLE_ID.
        /// </summary>
        DTBL_NOT_USED_TABLE_ID = 0,
        DTBL_PARAMETERS_TABLE_ID = 1,
        DTBL_VALUES_TABLE_ID = 2,
        DTBL_APPLICATION_TABLE_ID = 3,
        DTBL_SCALED_PARAMETERS_TABLE_ID = 4,
        DTBL_INIT_VALUES_TABLE_ID = 5,
        /// <summary>
        /// Values 6 to 8 have no member; casting them to Table still compiles, but Enum.IsDefined
        /// returns false for them.
        /// </summary>
        DTBL_ID_TABLE_ID = 9,
        DTBL_APPLICATIONS_TABLE_ID = 0x0a,
        DTBL_DATATYPE_TABLE_ID = 0x0b,
        DTBL_DEFS_TABLE_ID = 0x0c,
        DTBL_APPL_CONSTS_TABLE_ID = 0x0d,
        DTBL_REFERENCES_TABLE_ID = 0x0e,
        DTBL_NO_INTERFACE_VALUES_TABLE_ID = 0x0f,
        DTBL_STATUS_TABLE_ID = 0x10,
        DTBL_ICON_TABLE_ID = 0x11,
        DTBL_FAULTMENUDEF_TABLE_ID = 0x12,
        DTBL_FAULTDEF_TABLE_ID = 0x13,
        DTBL_FAULT_VARS_TABLE_ID = 0x14,
        DTBL_VIRTUAL_SLOTS_TABLE_ID = 0x15,
        DTBL_USER_LEVEL_TABLE_ID = 0x16,
        DTBL_SAVED_PARAMETER_TABLE_ID = 0x17,
        DTBL_DRIVEINFO_TABLE_ID = 0x18,
        DTBL_BUTTONS_TABLE_ID = 0x19,
        /// <summary>
        /// 0x3c to 0x45 is 60 to 69, which leaves ten variable group IDs between these two markers.
        /// </summary>
        DTBL_FIRST_VARIABLE_GROUP_ID = 0x3c,
        DTBL_LAST_VARIABLE_GROUP_ID = 0x45,
        DTBL_RETAIN_VARS_TABLE_ID = 0x46,
        DTBL_LINK_TABLE_ID = 0x47,
        DTBL_REMOTE_TABLE_LINK_TABLE_ID = 0x48,
        /// <summary>
        /// This span runs from 0x49 to 0x59, that is 73 to 89, and DTBL_FWVARS_TABLE_ID (79),
        /// DTBL_VARS_TABLE_ID (80) and DTBL_CONST_TABLE_ID (84) fall inside it.
        /// </summary>
        DTBL_FIRST_VARIABLE_TABLE = 0x49,
        DTBL_FWVARS_TABLE_ID = 0x4f,
        DTBL_VARS_TABLE_ID = 0x50,
        DTBL_CONST_TABLE_ID = 0x54,
        DTBL_LAST_VARIABLE_TABLE = 0x59,
        DTBL_MONITOR_MENU_TABLE_ID = 0x5a,
        DTBL_PARAMETER_MENU_TABLE_ID = 0x5b,
        DTBL_FW_INTERFACE_TABLE_ID = 0x5c,
        /// <summary>
        /// DTBL_FIRST_MENU_TABLE_ID and DTBL_STARTMENU_TABLE_ID are both 0x62 (98). Because the
        /// values are equal, a switch cannot list both names as separate case labels, and ToString
        /// on 98 gives only one of them.
        /// </summary>
        DTBL_FIRST_MENU_TABLE_ID = 0x62,
        DTBL_STARTMENU_TABLE_ID = 0x62,
        DTBL_FAVORITES_MENU_TABLE_ID = 0x63,
        DTBL_MAIN_MENU_TABLE_ID = 0x64,
        /// <summary>
        /// This member is also 0x64 (100), the same as DTBL_MAIN_MENU_TABLE_ID. The menu span ends
        /// at 0xc7 (199), one below DTBL_DATATABLE_FILES_ID at 200.
        /// </summary>
        DTBL_MENU_TABLE_ID = 0x64,
        DTBL_LAST_MENU_TABLE_ID = 0xc7,
        DTBL_DATATABLE_FILES_ID = 200,
        DTBL_DATALOGGERDATA_ID = 0xc9,
        DTBL_DATALOGGER_SIGNALS_TABLE_ID = 0xca,
        DTBL_DATALOGGER_TRIGGER_TABLE_ID = 0xcb,
        DTBL_DATATABLES_TABLE_ID = 0xcc,
        DTBL_FUNCTION_BLOCK_INFO_TABLE_ID = 0xcd,
        DTBL_TEST_TABLE_ID = 0xce,
        DTBL_PLC_TASK_TABLE_ID = 0xcf,
        DTBL_DEFS2_TABLE_ID = 0xd0,
        DTBL_TASK_INFO_TABLE_ID = 0xd1,
        DTBL_ATTRIBUTE_LIST_TABLE_ID = 0xd2,
        DTBL_REGISTERED_TABLE_IDS_TABLE_ID = 0xd3,
        DTBL_IP_SERVER_SETTINGS_TABLE_ID = 220,
        DTBL_MODBUS_MTR_INDEX_MAP_ID = 230,
        DTBL_MODBUS_ID_MAP_ID = 231,
        DTBL_BYTE_ARRAY_TABLE_ID = 232,
        /// <summary>
        /// 0x0191 is 401, below the text tables that start at 430.
        /// </summary>
        DTBL_MTEST_TESTSET_ID = 0x0191,
        DTBL_DEFAULT_LANGUANGE_TEXTS = 430,
        DTBL_DEFAULT_LANGUANGE_TEXTS2 = 431,
        DTBL_DEFAULT_HELP_TEXTS = 432,
        DTBL_LAST_TEXT_TABLE = 439,
        DTBL_FIRST_FORMAT_TABLE = 440,
        DTBL_LAST_FORMAT_TABLE = 500,
        DTBL_PANEL_DES_TABLE_ID = 501,
        DTBL_FLT_DEFINITION_TABLE_ID = 550,
        DTBL_STAT_DIAGRAM_TABLE_ID = 570,
        DTBL_PLC_TASK_LIST_TABLE_ID = 600,
        DTBL_PLC_FIRST_EXEC_LIST_TABLE_ID = 601,
        DTBL_OPTIONBOARD_INIT_VAL_TABLE_ID = 700,
        DTBL_TEST_TABLE = 900,
        DTBL_TRACELOGDATA_ID = 950,
        DTBL_LAST_DATATYPE_DEF_TABLE_ID = 950,
        DTBL_FIRST_DATATYPE_DEF_TABLE_ID = 1023,
        DTBL_FIRST_APPL_DATATYPE_DEF_TABLE_ID = 1024,
        DTBL_LAST_APPL_DATATYPE_DEF_TABLE_ID = 1500,
        DTBL_HW_LABEL0_TABLE_ID = 1501,
        DTBL_HW_LABEL1_TABLE_ID = 1502,
        DTBL_HW_LABEL2_TABLE_ID = 1503,
        DTBL_HW_LABEL3_TABLE_ID = 1504,
        DTBL_HW_LABEL4_TABLE_ID = 1505,
        /// <summary>
        /// 0x0bb9 to 0x0dac is 3001 to 3500, and the rights span on the next lines, 0x0fa1 to
        /// 0x1004, is 4001 to 4100.
        /// </summary>
        DTBL_FIRST_CONV_PAIR_TABLE_ID = 0x0bb9,
        DTBL_LAST_CONV_PAIR_TABLE_ID = 0x0dac,
        DTBL_FIRST_RIGHTS_TABLE_ID = 0x0fa1,
        DTBL_LAST_RIGHTS_TABLE_ID = 0x1004,
        /// <summary>
        /// 0x2edf is 11999, so together with the decimal members that follow, the message buffer
        /// IDs run without a gap from 11999 to 12019.
        /// </summary>
        DTBL_PLC_INVALID_MSG_BUFFER_TABLE_ID = 0x2edf,
        DTBL_PLC_UNKNOWN_MSG_BUFFER_TABLE_ID = 12000,
        DTBL_PLC_PANEL_KEY_MSG_BUFFER_TABLE_ID = 12001,
        DTBL_PLC_PANEL_KEY_MSG_BUFFER_ANSWER_TABLE_ID = 12002,
        DTBL_PLC_FBI_PROCESS_DATA_IN_MSG_BUFFER_TABLE_ID = 12003,
        DTBL_PLC_FBI_PROCESS_DATA_OUT_MSG_BUFFER_TABLE_ID = 12004,
        DTBL_PLC_ID_ENTRY_MSG_BUFFER_TABLE_ID = 12005,
        DTBL_PLC_FAULT_ACT_MSG_BUFFER_TABLE_ID = 12006,
        DTBL_PLC_FAULT_INACT_MSG_BUFFER_TABLE_ID = 12007,
        DTBL_PLC_FAULT_CLEAR_MSG_BUFFER_TABLE_ID = 12008,
        DTBL_PLC_FAULT_REDEFINE_BY_ID_MSG_BUFFER_TABLE_ID = 12009,
        DTBL_PLC_FBI_STATE_MSG_BUFFER_TABLE_ID = 12010,
        DTBL_PLC_PANEL_CONNECTED_MSG_BUFFER_TABLE_ID = 12011,
        DTBL_PLC_PANEL_DISCONNECTED_MSG_BUFFER_TABLE_ID = 12012,
        DTBL_PLC_PANEL_STATUS_MSG_BUFFER_TABLE_ID = 12013,
        DTBL_PLC_PANEL_OPERATION_MSG_BUFFER_TABLE_ID = 12014,
        DTBL_PLC_PANEL_INT_KEY_MSG_BUFFER_TABLE_ID = 12015,
        DTBL_PLC_PANEL_STATE_MSG_BUFFER_TABLE_ID = 12016,
        DTBL_PLC_APPL_PROT_STATUS_MSG_BUFFER_TABLE_ID = 12017,
        DTBL_PLC_APPL_PROT_REQUEST_MSG_BUFFER_TABLE_ID = 12018,
        DTBL_PLC_FAULT_REDEFINE_BY_CODE_MSG_BUFFER_TABLE_ID = 12019,
        DTBL_PLC_ECHO_MSG_BUFFER_TABLE_ID = 13003,
        /// <summary>
        /// At 14000, three names share one value: the start of the special menu span, the first
        /// fault history menu and the popup fault menu.
        /// </summary>
        DTBL_SPECIAL_MENU_TABLES_BEGIN = 14000,
        DTBL_FIRST_FAULT_HISTORY_MENU_TABLE = 14000,
        DTBL_POPUP_FAULT_MENU_TABLE = 14000,
        DTBL_POPUP_ALARM_MENU_TABLE = 14001,
        DTBL_POPUP_INFO_MENU_TABLE = 14002,
        DTBL_POPUP_AUTORESET_MENU_TABLE = 14003,
        DTBL_POPUP_AUTORESET_FINAL_MENU_TABLE = 14004,
        /// <summary>
        /// System fault history uses 14100 to 14199 and application fault history uses 14200 to
        /// 14299, both inside the fault history span that ends at 14999.
        /// </summary>
        DTBL_FIRST_SYSTEM_FAULT_HISTORY_MENU = 14100,
        DTBL_LAST_SYSTEM_FAULT_HISTORY_MENU = 14199,
        DTBL_FIRST_APPLICATION_FAULT_HISTORY_MENU = 14200,
        DTBL_LAST_APPLICATION_FAULT_HISTORY_MENU = 14299,
        DTBL_LAST_FAULT_HISTORY_MENU_TABLE = 14999,
        /// <summary>
        /// Property menus occupy 15101 to 15200; the user property span, 15150 to 15200, shares its
        /// upper end with DTBL_LAST_PROP_MENU_TABLE_ID.
        /// </summary>
        DTBL_FIRST_PROP_MENU_TABLE_ID = 15101,
        DTBL_PARAMETER_PROP_MENU_TABLE_ID = 15101,
        DTBL_FAVORITES_PARAMETER_PROP_MENU_TABLE_ID = 15102,
        DTBL_VALUES_PROP_MENU_TABLE_ID = 15103,
        DTBL_FAVORITES_VALUES_PROP_MENU_TABLE_ID = 15104,
        DTBL_REFERENCE_PROP_MENU_TABLE_ID = 15105,
        DTBL_FAVORITES_REFERENCE_PROP_MENU_TABLE_ID = 15106,
        DTBL_BUTTON_PROP_MENU_TABLE_ID = 15107,
        DTBL_FIRST_USER_PROP_MENU_TABLE_ID = 15150,
        DTBL_LAST_USER_PROP_MENU_TABLE_ID = 15200,
        DTBL_LAST_PROP_MENU_TABLE_ID = 15200,
        DTBL_MAIN_MENU_TABLE_ID_2 = 16000,
        DTBL_MENU_TABLE_ID_2 = 16000,
        DTBL_LAST_MENU_TABLE_ID_2 = 16999,
        DTBL_SPECIAL_MENU_TABLES_END = 20000,
        /// <summary>
        /// Module specific IDs span 30000 to 40000, and DTBL_LAST_ID is one above that end.
        /// </summary>
        DTBL_MODULE_SPECIFIC_TABLES_BEGIN = 30000,
        DTBL_MODULE_SPECIFIC_TABLES_END = 40000,
        DTBL_LAST_ID = 40001
    }
}
