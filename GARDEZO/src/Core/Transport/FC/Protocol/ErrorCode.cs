/*
 * Fault codes in FC parameter responses. Most share their numbers with ParameterError: 0x0B is 11,
 * 0x11 is 17, 0x84 is 132, and 0xfc to 0xff are 252 to 255. NoError is 0xff, and zero means
 * IllegalParameterNumber.
 */
namespace GARDEZO.Core.Transport.FC.Protocol;

public enum ErrorCode
{
    IllegalParameterNumber = 0x00,
    ParameterCannotBeChanged = 0x01,
    UpperOrLowerLimitExceeded = 0x02,
    SubindexCorrupted = 0x03,
    NoArray = 0x04,
    WrongDataType = 0x05,
    DescriptionElementNotAvailable = 0x09,
    NoParameterWriteAccess = 0x0B,
    NoTextAvailable = 0x0F,
    NotWhileRunning = 0x11,
    OtherError = 0x12,
    NoAccess = 0x52,
    NoAccessBecauseOfFactorySetup = 0x53,
    NoBusAccessForThisParameter = 0x82,
    WriteToFactorySetupNotPossible = 0x83,
    NoLCPAccess = 0x84,
    UnknownViewer = 0xfc,
    RequestNotSupported = 0xfd,
    UnknownAttribute = 0xfe,
    NoError = 0xff
}
