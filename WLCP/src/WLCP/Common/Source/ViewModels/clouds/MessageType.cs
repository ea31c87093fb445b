namespace WLCP.Common.Source.ViewModels.clouds
{
    /// <summary>
    /// Kind of a chat message: Reply is the help service's plain answer; User is what the user
    /// wrote; BotAction is an answer that carries actions (links, buttons).
    /// </summary>
    public enum MessageType
    {
        Reply,
        User,
        BotAction
    }
}
