using GARDEZO.Core.Safety.Monitoring;

namespace GARDEZO.Safety.Monitoring
{
  /// <summary>
  /// Unlike the other status types, this one defaults to little-endian.
  /// </summary>
  public  class ProfiSafeStatus:StatusBase, IProfiSafeStatus
    {
        /// <summary>
        /// Flag bits 0 to 6 of one status byte; bit 7 is not exposed.
        /// </summary>
        internal ProfiSafeStatus(byte[] data = null, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        ///     I_PAR OK
        /// </summary>
        public bool IParOk => GetBool(0);

        /// <summary>
        ///     VSE in fault
        /// </summary>
        public bool VseInFault => GetBool(1);

        /// <summary>
        ///     CRC fault
        /// </summary>
        public bool CommunicationCrcFault => GetBool(2);

        /// <summary>
        ///     Watchdog fault
        /// </summary>
        public bool CommunicationWatchDogFault => GetBool(3);

        /// <summary>
        ///     At least one VSE in state fail-safe or wait-for-I_PAR
        /// </summary>
        public bool VseInFailState => GetBool(4);

        /// <summary>
        ///     Must be inverted every second communication cycle
        /// </summary>
        public bool ToggleBit => GetBool(5);

        /// <summary>
        ///     Set for one communication cycle
        /// </summary>
        public bool ConsecutiveNumberReset => GetBool(6);
    }
}
