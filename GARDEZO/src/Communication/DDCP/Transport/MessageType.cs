namespace GARDEZO.Communication.DDCP.Transport
{
    /// <summary>
    /// Telegram type codes the transport itself handles. The values are those of the service codes in
    /// GARDEZO.Core.Transport.DDCP, so each code is kept in one place.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Acknowledge.Ack.
        /// </summary>
        Acknowledge = Core.Transport.DDCP.Acknowledge.Ack,

        /// <summary>
        /// Acknowledge.Nack.
        /// </summary>
        NotAcknowledge = Core.Transport.DDCP.Acknowledge.Nack,

        /// <summary>
        /// DDCPMessageTypes.GetDdcpVersion.
        /// </summary>
        GetVersion = Core.Transport.DDCP.DDCPMessageTypes.GetDdcpVersion
    }
}
