/*
 * Default sizes, timeouts and counts read by Hmi; a ResendCount of zero also stops Hmi's timer
 * work.
 */
namespace GARDEZO.Communication.HMIProtocol
{
    public class HmiSettings
    {
        public uint MaxMessageDataSize  = 512;
        public uint MaxBlockDataSize    = 512;
        public uint MaxBlockDataSizForNx = 32;
        public uint AckTimeout = 200;
        public byte ResendCount = 5;
        public uint IdleDelay = 1;
        public uint TimerTick = 10;
    }
}
