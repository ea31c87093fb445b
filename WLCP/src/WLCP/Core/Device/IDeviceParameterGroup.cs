namespace WLCP.Core.Device
{
    /// <summary>
    /// A menu group of parameters.
    /// </summary>
    public interface IDeviceParameterGroup
    {
        string Identifier { get; }

        string Name { get; }

        IDeviceParameterGroup Parent { get; }

        bool IsLoggingsItem { get; }
    }
}
