/*
 * Error codes a drive returns for parameter requests, grouped by range: 0 to 18 general parameter
 * errors, 30 to 41 DDCP errors, 130 to 132 access limits, 238 to 250 dynamic-parameter errors, and
 * 251 to 255 request-level results.
 */
namespace GARDEZO.Core.Transport.DDCP;

public enum ParameterError
{
    /// <summary>
    /// Zero is an error code here, so a default-initialised ParameterError reads as InvalidPnu;
    /// NoError is 255.
    /// </summary>
    InvalidPnu = 0,
    NoWriteAccess = 1,
    ExceedLimits = 2,
    InvalidSubindex = 3,
    NotArray = 4,
    WrongDataType = 5,
    OnlyReset = 6,
    NotChangeable = 7,
    DescriptionElementNotAvailable = 9,
    NoParameterWriteAccess = 11,
    NoTextArrayAvailable = 15,
    NotPossibleInThisMode = 17,
    DdcpLengthError = 30,
    DdcpTooMuchData = 31,
    DdcpPreviousTelegramNotHandled = 32,
    DdcpCrcIsWrong = 33,
    DdcpTelegramTypeMissing = 34,
    DdcpLcpCopyStateWrong = 35,
    DdcpFileMissing = 36,
    DdcpWrongOemCode = 37,
    DdcpPleaseChangeWifiPassword = 38,
    DdcpPasswordNeeded = 39,
    DdcpWizardNotRunning = 40,
    DdcpWizardNotSupported = 41,
    /// <summary>
    /// Listed out of numeric order; its value 18 belongs with the general codes above.
    /// </summary>
    OtherError = 18,
    NoBusAccess = 130,
    NoWriteToFactorySetup = 131,
    NoLcpAccess = 132,
    DynParInvalidChoicelist = 238,
    DynParInvalidParameterNumber = 239,
    DynParComponentNonEmpty = 240,
    DynParInvalidFirstParameter = 241,
    DynParNoValidDynGroupFound = 242,
    DynParNotDynamicPnu = 243,
    DynParInvalidPnu = 244,
    DynParParameterExists = 245,
    DynParInvalidMinMaxDefault = 246,
    DynParInvalidUnitId = 247,
    DynParUnitInUse = 248,
    DynParOutOfMemory = 249,
    DynamicParameterError = 250,
    Timeout = 251,
    UnknownViewer = 252,
    RequestNotSupported = 253,
    UnknownAttribute = 254,
    NoError = 255
}
