using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// Makes the editor of a value chosen from the parameter's options: of the parameter, or of its element at index.
    /// </summary>
    public interface IEditChoiceViewModelFactory
    {
        EditChoiceViewModel Create(IDeviceParameter parameter, byte? index);
    }
}
