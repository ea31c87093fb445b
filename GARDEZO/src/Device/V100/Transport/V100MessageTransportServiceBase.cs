/*
 * Base for V100 message services. It adds a user id and a maximum reply size, which derived
 * classes copy into requests, plus a shared status check and the send-mode selector.
 */
#region Using Directives

using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Device.Base.Transport;

#endregion

namespace GARDEZO.Device.V100.Transport
{
    public abstract class V100MessageTransportServiceBase : MessageTransportServiceBase
    {
        protected readonly short UserId;

        protected readonly ushort MaxReplySize;

        /// <summary>
        ///   Initializes a new instance of the <see cref="V100MessageTransportServiceBase" /> class.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        protected internal V100MessageTransportServiceBase(ISyncDeviceProtocol protocol, ILogger logger, short userId = 0,
            ushort maxReplySize = 0x200)
            : base(protocol, logger)
        {
            UserId = userId;
            MaxReplySize = maxReplySize;
        }

        /// <summary>
        /// Any nonzero status counts as an error and is logged cast to GeneralErrorCode. Zero
        /// returns false without logging.
        /// </summary>
        protected bool IsError(short status, string methodName)
        {
            if (status != 0)
            {
                Logger.ErrorWithFormat("MessageTransportService {0} answer data invalid. Error code: {1}",
                    methodName, ((GeneralErrorCode) status));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses how a request is sent and whether a reply is read back.
        /// </summary>
        protected enum MessageType
        {
            Read,

            WriteWithAnswer,

            Write
        }
    }
}
