using GARDEZO.Core.Safety.Monitoring;

namespace GARDEZO.Safety.Monitoring
{
  public  class SfStatus4: StatusBase, ISfStatus4
    {
        /// <summary>
        /// Same bit layout as SfStatus2, with each function requested by the PLC; only bits 0 to 4
        /// are used.
        /// </summary>
        internal SfStatus4(byte[] data = null, int offset = 0, bool isLittleEndian = false) :
            base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        ///     SDI Plus requested by the PLC (virtual digital input)
        /// </summary>
        public bool SdiPlusRequestedPlc => GetBool(0);

        /// <summary>
        ///     SDI Minus requested by the PLC (virtual digital input)
        /// </summary>
        public bool SdiMinusRequestedPlc => GetBool(1);

        /// <summary>
        ///     SSM requested by the PLC (virtual digital input)
        /// </summary>
        public bool SsmRequestedPlc => GetBool(2);

        /// <summary>
        ///     SMS requested by the PLC (virtual digital input)
        /// </summary>
        public bool SmsRequestedPlc => GetBool(3);

        /// <summary>
        ///     SAR requested by the PLC (virtual digital input)
        /// </summary>
        public bool SarRequestedPlc => GetBool(4);
    }
}
