using System.Collections.Generic;

namespace WLCP.Common.Source.Models
{
    /// <summary>
    /// The help service's answer: the conversation and the messages to show.
    /// </summary>
    public class ChatbotResponse
    {
        public string ConversationId { get; set; }

        public List<ChatbotMessage> Messages { get; set; }
    }
}
