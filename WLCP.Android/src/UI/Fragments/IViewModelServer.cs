/*
 * Gives each WlcpFragment the edit-choice view model it should use.
 */
using WLCP.Common.Source.ViewModels.interfaces.Editing;

namespace WLCP.Android.UI.Fragments
{
    public interface IViewModelServer
    {
        IEditViewModelChoice GetViewModelFor(WlcpFragment fragment);
    }
}
