/*
 * Immutable set of communication protocol settings covering timeouts, resend limits, timer values
 * and maximum data sizes. Every constructor parameter is optional, so a parameterless call gives
 * the default set, and named arguments override single values. Private setters keep the values
 * fixed after construction.
 */
using GARDEZO.Core.Common.Communication;

namespace GARDEZO.IoC.DeviceConnector
{
    class DefaultProtocolSettings : IProtocolSettings
    {
        /// <summary>
        /// Defaults apply per argument: new DefaultProtocolSettings(resendCount: 3) sets
        /// ResendCount to 3 but keeps MessageTimeout at 4000 and ResendTimeout at 200. Zero or
        /// other extreme values are stored without range checks.
        /// </summary>
        public DefaultProtocolSettings(
            uint connectingTimeout = 30000, uint messageTimeout = 4000, uint resendTimeout = 200,
            byte resendCount = 5, uint idleDelay = 1, uint timerTick = 10,
            uint maxMessageDataSize = 512, uint maxBlockDataSize = 512, uint maxBlockDataSizForNx = 32)
        {
            ConnectingTimeout = connectingTimeout;
            MessageTimeout = messageTimeout;
            ResendTimeout = resendTimeout;
            ResendCount = resendCount;
            IdleDelay = idleDelay;
            TimerTick = timerTick;
            MaxMessageDataSize = maxMessageDataSize;
            MaxBlockDataSize = maxBlockDataSize;
            MaxBlockDataSizForNx = maxBlockDataSizForNx;
        }

        public uint ConnectingTimeout { get; private set; }
        public uint MessageTimeout { get; private set; }
        public uint ResendTimeout { get; private set; }
        /// <summary>
        /// Typed as byte, so no more than 255 resends can be configured.
        /// </summary>
        public byte ResendCount { get; private set; }
        public uint IdleDelay { get; private set; }
        public uint TimerTick { get; private set; }
        public uint MaxMessageDataSize { get; private set; }
        public uint MaxBlockDataSize { get; private set; }
        public uint MaxBlockDataSizForNx { get; private set; }
    }
}
