namespace GARDEZO.Communication.HMIProtocol.Utils
{
    /// <summary>
    /// Onko kommunikaatio pyöritetlvänä.
    /// </summary>
    public enum CommunicationMode
    {
        /// <summary>
        /// UNDEFINED is -1, so OFFLINE is 0 and ONLINE is 1. default(CommunicationMode) is
        /// therefore OFFLINE, not UNDEFINED.
        /// </summary>
        UNDEFINED = -1,
        OFFLINE,
        ONLINE        
    }
}
