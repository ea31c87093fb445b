using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels.interfaces
{
    /// <summary>
    /// A parameter as a list row shows it.
    /// </summary>
    public interface IParameterViewModel
    {
        string Identifier { get; }

        string Name { get; }

        string Value { get; }

        ParameterType Type { get; }
    }
}
