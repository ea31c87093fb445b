using GARDEZO.Core.Safety.Monitoring;

namespace GARDEZO.Safety.Monitoring
{
  public  class SfStatus10:StatusBase, ISfStatus10
    {
        /// <summary>
        /// Bits 0 to 2 are acknowledge requests, bits 3 and 4 are ramp selections, and bits 5 to 7
        /// are reset requests, each from input, PLC or drive.
        /// </summary>
        internal SfStatus10(byte[] data = null, int offset = 0, bool isLittleEndian = false) :
            base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        ///     Acknowledge requested by digital input
        /// </summary>
        public bool AcknowledgeRequestedDin => GetBool(0);

        /// <summary>
        ///     Acknowledge requested through the safety protocol by the PLC (virtual digital input)
        /// </summary>
        public bool AcknowledgeRequestedPlc => GetBool(1);

        /// <summary>
        ///     Acknowledge requested through the safety protocol by the Drive
        /// </summary>
        public bool AcknowledgeRequestedDrive => GetBool(2);

        /// <summary>
        ///     SS1 ramp selected 1 = ramp monitoring / 0 = time monitoring
        /// </summary>
        public bool Ss1RampSelected => GetBool(3);

        /// <summary>
        ///     SS2 ramp selected 1 = ramp monitoring / 0 = no ramp monitoring
        /// </summary>
        public bool Ss2RampSelected => GetBool(4);

        /// <summary>
        ///     Reset requested by digital input
        /// </summary>
        public bool ResetRequestedDin => GetBool(5);

        /// <summary>
        ///     Reset requested through the safety protocol by the PLC (virtual digital input)
        /// </summary>
        public bool ResetRequestedPlc => GetBool(6);

        /// <summary>
        ///     Reset requested through the safety protocol by the Drive
        /// </summary>
        public bool ResetRequestedDrive => GetBool(7);
    }
}
