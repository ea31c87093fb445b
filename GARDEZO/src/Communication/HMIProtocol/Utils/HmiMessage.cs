/*
 * A data-link message that also records which HMI operation it carries.
 */
namespace GARDEZO.Communication.HMIProtocol.Utils
{
    internal class HmiMessage : DataLinkMessage
    {
        public MessageType Type { get; set; }
    }
}
