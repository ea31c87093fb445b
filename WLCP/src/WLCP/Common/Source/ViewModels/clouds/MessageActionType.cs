namespace WLCP.Common.Source.ViewModels.clouds
{
    /// <summary>
    /// LinkAction and ButtonAction send the action's DataAutoFillText as the user's next message;
    /// OpenLink opens DataAutoFillText (a URL) in the browser.
    /// </summary>
    public enum MessageActionType
    {
        LinkAction,
        ButtonAction,
        OpenLink
    }
}
