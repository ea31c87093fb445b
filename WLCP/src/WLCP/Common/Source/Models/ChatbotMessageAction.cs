using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WLCP.Common.Source.ViewModels.clouds;

namespace WLCP.Common.Source.Models
{
    /// <summary>
    /// An action of a chat message, as the help service sends it.
    /// </summary>
    public class ChatbotMessageAction : IChatbotMessageAction
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MessageActionType Type { get; set; }

        public int StartIndex { get; set; }

        public string Text { get; set; }

        public string DataAutoFillText { get; set; }
    }
}
