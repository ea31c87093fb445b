using System;

namespace GARDEZO.Core.Common.Return
{
    public enum ServiceError
    {
        /// <summary>
        /// Every member has an explicit number. Renaming or reordering keeps each code, and a new
        /// error must take a new number after 52. Unknown is 0, so a default ServiceError reads as
        /// Unknown.
        /// </summary>
        Unknown             = 0,

        /// <summary>
        /// Tried to write a locked value.
        /// </summary>        
        ValueLocked         = 1,

        /// <summary>
        /// Identifier was not found.
        /// </summary>        
        IdNotFound          = 2,

        /// <summary>
        /// Failed in an attempt to write a non parameter where the parameter is required.
        /// </summary>        
        NotParameter        = 3,

        /// <summary>
        /// Failed in an attempt to write a value with protected by password.
        /// </summary>
        ValueIsPasswordProtected = 4,

        /// <summary>
        /// Failed in an attempt to write an eeprom value.
        /// </summary>        
        EepromError         = 5,

        /// <summary>
        /// No slot found to store the value.
        /// </summary>        
        NoSlotFound         = 6,

        /// <summary>
        /// Unknown type of parameter.
        /// </summary>        
        UnknownType         = 7,

        /// <summary>
        /// Value is out of range.
        /// </summary>        
        ValueIsOutOfRange   = 8,

        /// <summary>
        /// Data length error.
        /// </summary>        
        DataLengthError     = 9,

        /// <summary>
        /// Unknown class in the reference.
        /// </summary>        
        UnknownClass        = 10,

        /// <summary>
        /// Command unknown.
        /// </summary>
        UnknownCommand      = 11,

        /// <summary>
        /// Failed to disconnect properly.
        /// </summary>        
        Disconnected        = 12,

        /// <summary>
        /// Something took too long.
        /// </summary>
        Timeout             = 13,

        /// <summary>
        /// Error message received.
        /// </summary>        
        Error               = 14,

        /// <summary>
        /// Not implemented.
        /// </summary>        
        NotImplemented      = 15,

        /// <summary>
        /// Used to indicate that a certain modular status variable can't be supported.
        /// (Returned to client.)
        /// </summary>        
        InUse               = 16,

        /// <summary>
        /// Buffer full.
        /// </summary>        
        BufferFull          = 17,

        /// <summary>
        /// Buffer empty.
        /// </summary>        
        BufferEmpty         = 18,

        /// <summary>
        /// Out of limits.
        /// </summary>        
        OutOfLimits         = 19,

        /// <summary>
        /// Not supported.
        /// </summary>        
        NotSupported        = 20,

        /// <summary>
        /// Locked.
        /// </summary>        
        Locked              = 21,

        /// <summary>
        /// Not found.
        /// </summary>        
        NotFound            = 22,

        /// <summary>
        /// Readonly.
        /// </summary>        
        Readonly            = 23,

        /// <summary>
        /// Data size is not as expected.
        /// </summary>        
        SizeMismatch        = 24,

        /// <summary>
        /// Associated parameter is locked.
        /// </summary>        
        ParameterLocked     = 25,

        /// <summary>
        /// Failed due to parameter limits.
        /// </summary>        
        ParameterOutOfLimits= 26,

        /// <summary>
        /// Safety board errors take 27 to 36, without summaries.
        /// </summary>
        Safety_FailedToOpenSafetyObject = 27,
        Safety_BoardNotInIdleState = 28,
        Safety_Misc = 29,
        Safety_Timeout = 30,
        Safety_PrmNoSccs = 31,
        Safety_InvalidParamContainer = 32,
        Safety_Xor = 33,
        Safety_NoVSEBoard = 34,
        Safety_InvalidPassword = 35,
        Safety_CommReject = 36,

        /// <summary>
        /// Application loading errors take 37 to 39.
        /// </summary>
        ApplicationLoading_MotorRunning = 37,

        ApplicationLoading_FwInterface_MisMatch = 38,

        ApplicationLoading_DriveType_MisMatch = 39,

        /// <summary>
        /// Firmware flashing errors take 40 to 52.
        /// </summary>
        FirmwareFlash_IncomptaibleSystemProgram = 40,
        FirmwareFlash_IniFileMissing = 41,
        FirmwareFlash_UnknownVcnSyntaxVersion = 42,
        FirmwareFlash_MotorRunning = 43,
        FirmwareFlash_FailedToGetPoolEraseString = 44,
        FirmwareFlash_ResetAndSynFailed = 45,
        FirmwareFlash_ReadingTargetIdFailed = 46,
        FirmwareFlash_NoValidFirmwareFound = 47,
        FirmwareFlash_FailedToSetInitialBaudrate = 48,
        FirmwareFlash_FailedToSetBaudrate = 49,
        FirmwareFlash_FailedToEraseTargetPool = 50,
        FirmwareFlash_FailedToLoadRecord = 51,
        FirmwareFlash_FailedToSetVcnName = 52
    }
}
