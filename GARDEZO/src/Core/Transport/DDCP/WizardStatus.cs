/*
 * Byte status codes of the wizard. FileOk is zero, so it is also the default value. File and
 * screen errors run in order from 0x01 to 0x10, and 0x64 and 0x65 (100 and 101) cover "not
 * supported" and "running".
 */
namespace GARDEZO.Core.Transport.DDCP;

public enum WizardStatus : byte
{
    FileOk = 0x00,
    FileMissing = 0x01,
    InvalidHeader = 0x02,
    InvalidLength = 0x03,
    InvalidChecksum = 0x04,
    InvalidReferenceId = 0x05,
    InvalidRecordType = 0x06,
    InvalidDictionary = 0x07,
    MissingFirstScreen = 0x08,
    CrcCompareError = 0x09,
    IncompatibleFileFormatVersion = 0x0A,
    MemoryLimitExceeded = 0x0B,
    IncompatibleDatabaseVersion = 0x0C,
    NextScreenOperationFailed = 0x0D,
    PreviousScreenOperationFailed = 0x0E,
    PostScreenOperationFailed = 0x0F,
    PreScreenOperationFailed = 0x10,
    WizardErrorNotSupported = 0x64,
    WizardErrorRunning = 0x65
}
