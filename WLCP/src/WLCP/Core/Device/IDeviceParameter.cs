/*
 * Describes one drive parameter, giving its bounds twice: as text (Min, Max) and as numbers
 * (NumericMin, NumericMax). DecimalCount and Formatter accompany the value.
 */
namespace WLCP.Core.Device
{
    /// <summary>
    /// A drive parameter.
    /// </summary>
    public interface IDeviceParameter
    {
        string Identifier { get; }

        string Name { get; }

        string HelpText { get; }

        string Unit { get; }

        ParameterType Type { get; }

        bool IsReadOnly { get; }

        bool IsArray { get; }

        string Min { get; }

        string Max { get; }

        double NumericMin { get; }

        double NumericMax { get; }

        int DecimalCount { get; }

        string Formatter { get; }

        IDeviceParameterValue Value { get; }
    }
}
