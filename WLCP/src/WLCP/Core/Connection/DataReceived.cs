namespace WLCP.Core.Connection
{
    /// <summary>
    /// Handler of a message received on a channel.
    /// </summary>
    public delegate void DataReceived(IMessageChannel sender, byte[] message);
}
