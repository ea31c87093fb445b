// Stand-in for the help chatbot web service: the JSON shapes it reads and writes.
using System.Collections.Generic;

namespace Chatbot.Stub
{
    /// <summary>
    /// The app's message: no ConversationId and an empty Message open a conversation.
    /// </summary>
    public sealed class ChatRequest
    {
        public string ConversationId { get; set; }

        public string Message { get; set; }

        public string Language { get; set; }
    }

    /// <summary>
    /// The answer: the conversation and the messages to show.
    /// </summary>
    public sealed class ChatResponse
    {
        public string ConversationId { get; set; }

        public List<ChatMessage> Messages { get; set; } = new List<ChatMessage>();
    }

    /// <summary>
    /// Type "Reply" (plain answer) or "BotAction" (answer with actions).
    /// </summary>
    public sealed class ChatMessage
    {
        public string Type { get; set; }

        public string Text { get; set; }

        public List<ChatAction> Actions { get; set; } = new List<ChatAction>();
    }

    /// <summary>
    /// Type "LinkAction" or "ButtonAction" (the app sends DataAutoFillText as the next message)
    /// or "OpenLink" (DataAutoFillText is a URL); a link covers Text from StartIndex.
    /// </summary>
    public sealed class ChatAction
    {
        public string Type { get; set; }

        public int StartIndex { get; set; }

        public string Text { get; set; }

        public string DataAutoFillText { get; set; }
    }
}
