namespace GARDEZO.Communication.HMIProtocol.Utils
{
    /// <summary>
    /// Sisältää hmi frametyypin tyypit
    /// </summary>
    public enum FrameType
    {
        /// <summary>
        /// NAK to LAST_BLOCK count up from ACK: 2, 3, 4, 5, 6. UNKNOWN is 0 and is the default
        /// value.
        /// </summary>
        ACK = 0x01,
        NAK,
        NULL_M,
        NULL_NX,
        BLOCK,
        LAST_BLOCK,
        UNKNOWN = 0x00
    }
}
