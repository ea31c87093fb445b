using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// Makes the editor of a date or time of day: of the parameter, or of its element at index.
    /// </summary>
    public interface IEditDateViewModelFactory
    {
        EditDateViewModel Create(IDeviceParameter parameter, byte? index);
    }
}
