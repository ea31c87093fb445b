using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WLCP.Common.Source.ViewModels.clouds;

namespace WLCP.Common.Source.Models
{
    /// <summary>
    /// A chat message, as shown and as the help service sends it (JSON, enums by name).
    /// </summary>
    public class ChatbotMessage : IChatbotMessage
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MessageType Type { get; set; }

        public string Text { get; set; } = string.Empty;

        public List<ChatbotMessageAction> Actions { get; set; } = new List<ChatbotMessageAction>();

        IEnumerable<IChatbotMessageAction> IChatbotMessage.Actions => Actions;
    }
}
