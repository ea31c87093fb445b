using GARDEZO.Core.Safety.Monitoring;

namespace GARDEZO.Safety.Monitoring
{
  public  class SfStatus3: StatusBase, ISfStatus3
    {
        /// <summary>
        /// Same bit layout as SfStatus1, with each function requested by the PLC instead of a
        /// digital input.
        /// </summary>
        internal SfStatus3(byte[] data = null, int offset = 0, bool isLittleEndian = false) :
            base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        ///     Stop Safety Function requested by the PLC (virtual digital input)
        /// </summary>
        public bool StoRequestedPlc => GetBool(0);

        /// <summary>
        ///     SS1 requested by the PLC (virtual digital input)
        /// </summary>
        public bool Ss1RequestedPlc => GetBool(1);

        /// <summary>
        ///     SS2 requested by the PLC (virtual digital input)
        /// </summary>
        public bool Ss2RequestedPlc => GetBool(2);

        /// <summary>
        ///     SQS requested by the PLC (virtual digital input)
        /// </summary>
        public bool SqsRequestedPlc => GetBool(3);

        /// <summary>
        ///     SSR requested by the PLC (virtual digital input)
        /// </summary>
        public bool SsrRequestedPlc => GetBool(4);

        /// <summary>
        ///     SLS1 requested by the PLC (virtual digital input)
        /// </summary>
        public bool Sls1RequestedPlc => GetBool(5);

        /// <summary>
        ///     SLS2 requested by the PLC (virtual digital input)
        /// </summary>
        public bool Sls2RequestedPlc => GetBool(6);

        /// <summary>
        ///     SLS3 requested by the PLC (virtual digital input)
        /// </summary>
        public bool Sls3RequestedPlc => GetBool(7);
    }
}
