using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// Tells how a parameter's value is edited and makes its editor.
    /// </summary>
    public interface IEditViewModelResolver
    {
        /// <summary>
        /// The kind of the parameter's value (value: the parameter's or the element's value, or null).
        /// </summary>
        EditKind GetKind(IDeviceParameter parameter, IDeviceParameterValue value);

        /// <summary>
        /// The editor of the parameter, or of its element at index.
        /// </summary>
        IEditViewModelChoice Resolve(IDeviceParameter parameter, byte? index, IDeviceParameterValue value);
    }
}
