namespace WLCP.Core.Device
{
    /// <summary>
    /// One value shown in an alarm's details.
    /// </summary>
    public interface IDeviceAlarmParameter
    {
        string Identifier { get; }

        string Name { get; }

        string Value { get; }

        string Unit { get; }

        string HelpText { get; }

        bool IsString { get; }

        bool IsReadOnly { get; }
    }
}
