using System;

namespace WLCP.Core.Connection
{
    /// <summary>
    /// Address the drives' SendChatBotMessageAsync posts the help chat to: DefaultUrl unless the
    /// WLCP_CHATBOT_URL environment variable or a caller sets another (a run points it at
    /// 127.0.0.1).
    /// </summary>
    public static class ChatbotServer
    {
        public const string UrlVariable = "WLCP_CHATBOT_URL";

        public const string DefaultUrl = "https://chatbot.example/umbraco/api/ChatbotApi/Ask";

        public static string Url { get; set; } = Environment.GetEnvironmentVariable(UrlVariable) ?? DefaultUrl;
    }
}
