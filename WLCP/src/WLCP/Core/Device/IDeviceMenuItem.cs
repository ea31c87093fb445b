namespace WLCP.Core.Device
{
    /// <summary>
    /// One entry of a menu: a parameter or a group.
    /// </summary>
    public interface IDeviceMenuItem
    {
        IDeviceParameter Parameter { get; }

        IDeviceParameterGroup Group { get; }
    }
}
