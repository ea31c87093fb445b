using GARDEZO.Core.Safety.Monitoring;

namespace GARDEZO.Safety.Monitoring
{
  public  class SfStatus2:StatusBase,ISfStatus2
    {
        /// <summary>
        /// Only bits 0 to 4 are used. They hold the same functions as SfStatus4, but requested by
        /// digital input.
        /// </summary>
        internal SfStatus2(byte[] data = null, int offset = 0, bool isLittleEndian = false) :
            base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        ///     SDI Plus requested by digital input
        /// </summary>
        public bool SdiPlusRequestedDin => GetBool(0);

        /// <summary>
        ///     SDI Minus requested by digital input
        /// </summary>
        public bool SdiMinusRequestedDin => GetBool(1);

        /// <summary>
        ///     SSM requested by digital input
        /// </summary>
        public bool SsmRequestedDin => GetBool(2);

        /// <summary>
        ///     SMS requested by digital input
        /// </summary>
        public bool SmsRequestedDin => GetBool(3);

        /// <summary>
        ///     SAR requested by digital input
        /// </summary>
        public bool SarRequestedDin => GetBool(4);
    }
}
