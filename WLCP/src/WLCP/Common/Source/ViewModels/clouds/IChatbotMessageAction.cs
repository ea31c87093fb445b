namespace WLCP.Common.Source.ViewModels.clouds
{
    /// <summary>
    /// An action in a chat message: Text is the part of the message's text (from StartIndex) or
    /// the button label that offers it.
    /// </summary>
    public interface IChatbotMessageAction
    {
        MessageActionType Type { get; }

        int StartIndex { get; }

        string Text { get; }

        string DataAutoFillText { get; }
    }
}
