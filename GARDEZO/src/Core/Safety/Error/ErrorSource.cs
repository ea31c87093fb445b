namespace GARDEZO.Core.Safety.Error {

    /// <summary>
    /// Codes are grouped in blocks of 16: 1-3 internal, 17-19 external, 32-44 functions, 48-51
    /// encoder, 64-68 PLC, 80-84 communication. New codes should stay inside their block.
    /// </summary>
    public enum ErrorSource {
        //driver intern diagnostics

        /// <summary>
        /// SafeD_XX_Init_0_DiagnosticFailure
        /// </summary>
        VseIntInsideUcDiagnostics = 1,

        /// <summary>
        /// SafeD_CF_XX_OwnCrossCommunication
        /// </summary>
        VseIntCrossCommunication = 2,

        /// <summary>
        /// SafeD_IO_XX_StuckAt
        /// </summary>
        VseIntStuckAtErrorsInput = 3,

        //driver extern diagnostics

        VseExtCommunicationError = 17,

        /// <summary>
        /// SafeD_PF_XX_InputInvalid
        /// </summary>
        VseExtExternalIoError = 18,

        /// <summary>
        /// SafeD_IO_XX_ConfigError
        /// </summary>
        VseExtConfigUseCaseError = 19,

        //Functions

        SfCommon = 32,

        /// <summary>
        /// SafeD_X2_STO
        /// </summary>
        SfSto = 33,

        /// <summary>
        /// SafeD_Sx_SS1_XX
        /// </summary>
        SfSs1 = 34,

        /// <summary>
        /// SafeD_Sx_SS2_XX
        /// </summary>
        Sfss2 = 35,

        /// <summary>
        /// SafeD_Sx_SOS
        /// </summary>
        SfSos = 36,

        /// <summary>
        /// SafeD_X2_SBC
        /// </summary>
        SfSbc = 37,

        /// <summary>
        /// SafeD_PF_XX_InputInvalid
        /// </summary>
        SfSqs = 38,

        /// <summary>
        /// SafeD_SF_SSR
        /// </summary>
        SfSsr = 39,

        /// <summary>
        /// SafeD_Sx_SLS1_XX
        /// </summary>
        SfSls = 40,

        /// <summary>
        /// SafeD_SF_SDI_XX
        /// </summary>
        SfSdi = 41,

        /// <summary>
        /// SafeD_Sx_SAR
        /// </summary>
        SfSar = 42,

        /// <summary>
        /// SafeD_SF_SMS
        /// </summary>
        SfSms = 43,

        /// <summary>
        /// SafeD_SF_SSM_1
        /// </summary>
        SfSsm = 44,

        /// <summary>
        /// SafeD_X1_NoEnc incorrectly send SafeD_COMMMON_NOENC
        /// </summary>
        EncCommon = 48,

        /// <summary>
        /// SafeD_CS_XX_SpeedLimit
        /// </summary>
        EncSinCos = 49,

        /// <summary>
        /// Encoder source code 50.
        /// </summary>
        EncSs1Encoder = 50,

        /// <summary>
        /// Encoder source code 51.
        /// </summary>
        EncResolveEncoder = 51,

        /// <summary>
        /// SafeD_Init_X_IoQuittError
        /// </summary>
        PlcGeneral = 64,

        /// <summary>
        /// SafeD_X9_PsNoActiveLink
        /// </summary>
        PlcProfiSafeCyclicCommunicationError = 65,

        /// <summary>
        /// SafeD_Init_X_NoIpar
        /// </summary>
        PlcIparServerError = 66,

        /// <summary>
        /// SafeD_Init_X_DataIllegal
        /// </summary>
        PlcFParameterError = 67,

        /// <summary>
        /// PLC source code 68.
        /// </summary>
        PlcProfiDriveError = 68,

        /// <summary>
        /// ? SafeD_Init_X_GeneralError
        /// </summary>
        HlCommGeneralError = 80,

        /// <summary>
        /// SafeD_PC_SecureCommunication
        /// </summary>
        HlCommPcCommError = 81,

        /// <summary>
        /// SafeD_PC_Plausibility
        /// </summary>
        HlCommPlausibilityCheck = 82,

        /// <summary>
        /// Communication source code 83.
        /// </summary>
        HlCommCbCommError = 83,

        /// <summary>
        /// Communication source code 84, the last code in that block.
        /// </summary>
        HlCommGatewayCommError = 84
    }
}
