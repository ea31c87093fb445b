using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// Makes the editor of a text or byte string: of the parameter, or of its element at index.
    /// </summary>
    public interface IEditStringViewModelFactory
    {
        EditStringViewModel Create(IDeviceParameter parameter, byte? index);
    }
}
