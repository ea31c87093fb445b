/*
 * Maps the short status codes from safety object calls to ServiceError values, as an extension
 * method used to build each ServiceReturn.
 */
using GARDEZO.Core.Common.Return;

namespace GARDEZO.Safety
{
    internal static class SafetyStatusCodeConverter
    {
        internal static ServiceError ConvertToServiceError(this short status)
        {
            switch (status)
            {
                case 205:
                    return ServiceError.Safety_Misc;
                //ERR_TIMEOUT
                case 206:
                    return ServiceError.Safety_Timeout;
                case 225:
                    return ServiceError.Safety_PrmNoSccs;
                //ACK_INVALID_PARAM_CONTAINER
                case 234:
                    return ServiceError.Safety_InvalidParamContainer;
                case 236:
                    return ServiceError.Safety_Xor;
                case 163:
                    return ServiceError.Safety_NoVSEBoard;
                //ERR_COMM_REJECT
                case 161:
                    return ServiceError.Safety_CommReject;
            }

            // Any code not listed, including 0, gives Unknown, so a successful call still carries
            // Unknown as its Error; check Ok first.
            return ServiceError.Unknown;
        }
    }
}
