using System.Collections.Generic;

namespace WLCP.Common.Source.ViewModels.clouds
{
    /// <summary>
    /// One message of the help chat.
    /// </summary>
    public interface IChatbotMessage
    {
        MessageType Type { get; }

        string Text { get; }

        IEnumerable<IChatbotMessageAction> Actions { get; }
    }
}
