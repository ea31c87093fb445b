/*
 * Lists response error codes: Ok is 0, general failures are negative, Timeout and Disconnected are
 * small positives, and two parameter codes are 13 and 75.
 */
namespace GARDEZO.Device.V100.Transport
{
    // Error that may occur in NXP/VLT Mboot/FC/DDCP/HMI response
    public enum GeneralErrorCode
    {
        Disconnected = 2,
        Timeout = 1,
        Ok = 0,
        Error = -1,
        NotImplemented = -2,
        InUse = -3,
        BufferFull = -4,
        BufferEmpty = -5,
        OutOfLimits = -6,
        NotSupported = -7,
        Locked = -8,
        NotFound = -9,
        Readonly = -10,
        SizeMismatch = -11,

        ParameterLocked = 13,
        ParameterOutOfLimits = 75
    }
}
