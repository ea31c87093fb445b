namespace WLCP.Common.Source.Models
{
    /// <summary>
    /// What the app posts to the help service: the user's message in a conversation (no
    /// ConversationId and an empty message open a new one) and the app language.
    /// </summary>
    public class ChatbotRequest
    {
        public string ConversationId { get; set; }

        public string Message { get; set; }

        public string Language { get; set; }
    }
}
