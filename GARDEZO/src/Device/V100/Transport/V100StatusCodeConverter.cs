/*
 * Maps a signed V100 status code to a ServiceError. Positive 1 and 2 report timeout and
 * disconnection, -1 to -11 map to the general failure kinds, and 13 and 75 to parameter faults.
 */
#region Using Directives

using GARDEZO.Core.Common.Return;

#endregion

namespace GARDEZO.Device.V100.Transport
{
    internal static class V100StatusCodeConverter
    {
        internal static ServiceError ConvertToServiceError(short status)
        {
            switch (status)
            {
                case 2:
                    return ServiceError.Disconnected;
                case 1:
                    return ServiceError.Timeout;
                case -1:
                    return ServiceError.Error;
                case -2:
                    return ServiceError.NotImplemented;
                case -3:
                    return ServiceError.InUse;
                case -4:
                    return ServiceError.BufferFull;
                case -5:
                    return ServiceError.BufferEmpty;
                case -6:
                    return ServiceError.OutOfLimits;
                case -7:
                    return ServiceError.NotSupported;
                case -8:
                    return ServiceError.Locked;
                case -9:
                    return ServiceError.NotFound;
                case -10:
                    return ServiceError.Readonly;
                case -11:
                    return ServiceError.SizeMismatch;
                // 0x0D Parameter has been locked with password
                case 13:
                    return ServiceError.ParameterLocked;
                // 0x4B Given value out of limits
                case 75:
                    return ServiceError.ParameterOutOfLimits;

                // Every other value, including 0, maps to Unknown.
                default:
                    return ServiceError.Unknown;
            }
        }
    }
}
