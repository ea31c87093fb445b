/*
 * Sequence state for one VSP link: the use flag, local and remote numbers starting at 1, and a
 * pending-acknowledgement flag.
 */
namespace GARDEZO.Communication.VSP
{
    public class Sequence
    {
        public bool SequenceNumbersUsed { get; set; }

        public uint LocalSequence
        {
            get => _localSequence;
            set
            {
                // Any value with bit 31 set becomes 0, so 0x80000000 wraps to 0.
                _localSequence = (value & 0xFFFFFFFF80000000) > 0 ? 0 : value;
            }
        }

        public uint RemoteSequence
        {
            get => _remoteSequence;
            set
            {
                _remoteSequence = (value & 0xFFFFFFFF80000000) > 0 ? 0 : value;
            }
        }
        public bool WaitingForAckNak { get; set; }
        private uint _localSequence = 1;
        private uint _remoteSequence = 1;
    }
}
