namespace WLCP.Core.Device
{
    /// <summary>
    /// Drive answer to a wizard command.
    /// </summary>
    public interface ICommandParameterResponse
    {
        byte DialogState { get; }
    }
}
