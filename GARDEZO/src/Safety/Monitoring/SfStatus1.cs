using GARDEZO.Core.Safety.Monitoring;

namespace GARDEZO.Safety.Monitoring
{
  public  class SfStatus1:StatusBase,ISfStatus1
    {
        /// <summary>
        /// Bits 0 to 7 hold functions requested by digital input; the PLC versions of the same
        /// functions are in SfStatus3.
        /// </summary>
        internal SfStatus1(byte[] data = null, int offset = 0, bool isLittleEndian = false) :
            base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        ///     Stop Safety Function requested by digital input
        /// </summary>
        public bool StoRequestedDin => GetBool(0);

        /// <summary>
        ///     SS1 requested by digital input
        /// </summary>
        public bool Ss1RequestedDin => GetBool(1);

        /// <summary>
        ///     SS2 requested by digital input
        /// </summary>
        public bool Ss2RequestedDin => GetBool(2);

        /// <summary>
        ///     SQS requested by digital input
        /// </summary>
        public bool SqsRequestedDin => GetBool(3);

        /// <summary>
        ///     SSR requested by digital input
        /// </summary>
        public bool SsrRequestedDin => GetBool(4);

        /// <summary>
        ///     SLS1 requested by digital input
        /// </summary>
        public bool Sls1RequestedDin => GetBool(5);

        /// <summary>
        ///     SLS2 requested by digital input
        /// </summary>
        public bool Sls2RequestedDin => GetBool(6);

        /// <summary>
        ///     SLS3 requested by digital input
        /// </summary>
        public bool Sls3RequestedDin => GetBool(7);
    }
}
