using System.Linq;

namespace GARDEZO.Device.NXBase.Drive.Data
{
    /// <summary>
    /// Maps drive system parameter ids onto the menu var ids used by the system data tables. Ids
    /// with no counterpart map to 0.
    /// </summary>
    internal static class IdConverter
    {
        /// <summary>
        /// Values are the drive-side system parameter ids; the gap between 34 and 100 and the
        /// missing 102 are part of the numbering, so members must keep their explicit values.
        /// </summary>
        private enum NCDriveSysParID
        {
            Unknown = 0,
            NC_LANGUAGE = 1,
            NC_APPLICATION = 2,     /* NXLIC-1004-V13 Application selector ID */
            NC_PARAMETER_SETS = 3,  /* NXLIC-1004-V20 Active parameter set */
            NC_UP_TO_KEYPAD = 4,    /* NXLIC-1004-V21 Copy parameters up to keypad */
            NC_DOWN_FROM_KEYPAD = 5,        /* NXLIC-1004-V22 Copy parameters from keypad */
            NC_AUTOM_BACKUP = 6,    /* NXLIC-1004-V23 Parameter AutomBackup */
            NC_SET1 = 7,            /* NXLIC-1004-V20 parameter set 1(migrate 1.8.0.1.) */
            NC_SET2 = 8,            /* NXLIC-1004-V20 parameter set 2(migrate 1.8.0.1.) */
            NC_FACTORY_SETTINGS = 9,        /* NXLIC-1004-V24 Restore factory settings */
            NC_KEYPAD_SET = 10,     /* NXLIC-1004-V25 Whole set down from keypad */
            NC_PASSWORD = 11,                       /* NXLIC-1004-V30 Parameter lock password */
            NC_PARAMETER_LOCK = 12, /* NXLIC-1004-V31 Parameter lock level */
            NC_STARTUP_WIZARD = 13, /* NXLIC-1004-V40 Startup wizard */
            NC_MULTIMON_ITEMS = 14, /* NXLIC-1004-V60 Multimonitor basic item selection */
            NC_DEFAULT_PAGE = 15,   /* NXLIC-1004-V61 Default display page selection, online */
            NC_DEFAULT_PAGE_OM = 16,        /* NXLIC-1004-V62 Default display page selection, offline & monitoring */
            NC_TIMEOUT_TIME = 17,   /* NXLIC-1004-V63 Control panel timeout settings */
            NC_CONTRAST = 18,               /* NXLIC-1004-V70 Contrast */
            NC_BACKLIGHT_TIME = 19, /* NXLIC-1004-V71 Backlight timeout */
            NC_INTERNBRAKERES = 20, /* NXLIC-1004-V80 Internal brake res in use */
            NC_FAN_CONTROL = 21,            /* NXLIC-1004-V81 Cooling fan control */
            NC_HMI_ACK_TIMEOUT = 22,        /* NXLIC-1004-V82 HMI Answer timeout */
            NC_HMI_RETRY = 23,              /* NXLIC-1004-V83 HMI Retry count */
            NC_MWH_COUNTER = 24,    /* NXLIC-1004-V85 MWh counter */
            NC_PWON_DAY_COUNTER = 25,       /* NXLIC-1004-V86 PWrOnTime days counter */
            NC_PWON_HOUR_COUNTER = 26,      /* NXLIC-1004-V87 PWrOnTime hours counter */
            NC_TRIP_MWH_COUNTER = 27,       /* NXLIC-1004-V88 TripMWh counter */
            NC_CLR_MWH_COUNTER = 28,        /* NXLIC-1004-V871 Clear MWh counter */
            NC_TRIP_PWON_DAY_COUNTER = 29,  /* NXLIC-1004-V872 Trip PWrOnTime days counter */
            NC_TRIP_PWON_HOUR_COUNTER = 30, /* NXLIC-1004-V873 Trip PWrOnTime hours counter */
            NC_CLR_OPTIME_CNTR = 31,        /* NXLIC-1004-V874 Clear OptimeCntr */
            NC_OPTAF_REMOVE = 32,   /* NXLIC-1004-V90 Remove OPTAF */
            NC_SIN_FILTER = 33,             /* NXLIC-1004-V91 Sine Filter selector */
            NC_PRECHARGE_MODE = 34, /* NXLIC-1004-V92 Pre-charge mode */
            NC_AIA1_MODE = 100,     /* NXLIC-1004-V250 AIA1 function selector */
            NC_AIA2_MODE = 101,     /* NXLIC-1004-V250 AIA2 function selector */
            NC_FIELDBUS_PROTOCOL = 103,     /* NXLIC-1004-V300 NC_FIELDBUS_PROTOCOL*/
            NC_SLAVE_ADDRESS = 104, /* NXLIC-1004-V301 NC_SLAVE_ADDRESS */
            NC_BAUDRATE = 105,      /* NXLIC-1004-V302 NC_BAUDRATE*/
            NC_STOP_BITS = 106,     /* NXLIC-1004-V303 NC_STOP_BITS */
            NC_PARITY_TYPE = 107,   /* NXLIC-1004-V304 NC_PARITY_TYPE*/
            NC_COMMUNICATION_TIMEOUT = 108  /* NXLIC-1004-V305 NC_COMMUNICATION_TIMEOUT */
        }

        /// <summary>
        /// Converts NC Drive sysvarId to System Data App Nodes var id.
        /// </summary>
        /// <param name="ncdriveId"></param>
        /// <returns></returns>
        public static short ConvertToSystemId(short ncdriveId)
        {
            // Every id not listed, including Unknown and 102, falls through to 0, so 0 means "no
            // system menu entry" and many distinct ids share it.
            switch (ncdriveId)
            {
                case (short)NCDriveSysParID.NC_LANGUAGE:
                    return 2;
                case (short)NCDriveSysParID.NC_APPLICATION:
                    return 1;
                case (short)NCDriveSysParID.NC_PARAMETER_SETS:
                    return 0;
                case (short)NCDriveSysParID.NC_UP_TO_KEYPAD:
                    return 0;
                case (short)NCDriveSysParID.NC_DOWN_FROM_KEYPAD:
                    return 0;
                case (short)NCDriveSysParID.NC_AUTOM_BACKUP:
                    return 20;
                case (short)NCDriveSysParID.NC_SET1:
                    return 0;
                case (short)NCDriveSysParID.NC_SET2:
                    return 0;
                case (short)NCDriveSysParID.NC_FACTORY_SETTINGS:
                    return 0;
                case (short)NCDriveSysParID.NC_KEYPAD_SET:
                    return 0;
                case (short)NCDriveSysParID.NC_PASSWORD:
                    return 7;
                case (short)NCDriveSysParID.NC_PARAMETER_LOCK:
                    return 19;
                case (short)NCDriveSysParID.NC_STARTUP_WIZARD:
                    return 26;
                case (short)NCDriveSysParID.NC_MULTIMON_ITEMS:
                    return 22;
                case (short)NCDriveSysParID.NC_DEFAULT_PAGE:
                    return 3;
                case (short)NCDriveSysParID.NC_DEFAULT_PAGE_OM:
                    return 6;
                case (short)NCDriveSysParID.NC_TIMEOUT_TIME:
                    return 4;
                case (short)NCDriveSysParID.NC_CONTRAST:
                    return 5;
                case (short)NCDriveSysParID.NC_BACKLIGHT_TIME:
                    return 18;
                case (short)NCDriveSysParID.NC_INTERNBRAKERES:
                    return 21;
                case (short)NCDriveSysParID.NC_FAN_CONTROL:
                    return 25;
                case (short)NCDriveSysParID.NC_HMI_ACK_TIMEOUT:
                    return 23;
                case (short)NCDriveSysParID.NC_HMI_RETRY:
                    return 24;
                case (short)NCDriveSysParID.NC_MWH_COUNTER:
                    return 0;
                case (short)NCDriveSysParID.NC_PWON_DAY_COUNTER:
                    return 0;
                case (short)NCDriveSysParID.NC_PWON_HOUR_COUNTER:
                    return 0;
                case (short)NCDriveSysParID.NC_TRIP_MWH_COUNTER:
                    return 0;
                case (short)NCDriveSysParID.NC_CLR_MWH_COUNTER:
                    return 0;
                case (short)NCDriveSysParID.NC_TRIP_PWON_DAY_COUNTER:
                    return 0;
                case (short)NCDriveSysParID.NC_TRIP_PWON_HOUR_COUNTER:
                    return 0;
                case (short)NCDriveSysParID.NC_CLR_OPTIME_CNTR:
                    return 0;
                case (short)NCDriveSysParID.NC_OPTAF_REMOVE:
                    return 32;
                case (short)NCDriveSysParID.NC_SIN_FILTER:
                    return 33;
                case (short)NCDriveSysParID.NC_PRECHARGE_MODE:
                    return 34;
                // The 100-108 block is matched on raw numbers rather than enum members; it lands
                // in a separate 1001-1008 range, with 101 mapped to 1008 out of sequence.
                case 100:
                    return 1001;
                case 101:
                    return 1008;
                case 103:
                    return 1002;
                case 104:
                    return 1003;
                case 105:
                    return 1004;
                case 106:
                    return 1005;
                case 107:
                    return 1006;
                case 108:
                    return 1007;
                default:
                    return 0;
            }
        }
    }
}
