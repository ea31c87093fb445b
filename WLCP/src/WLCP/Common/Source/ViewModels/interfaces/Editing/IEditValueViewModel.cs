using System.ComponentModel;
using System.Threading.Tasks;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// What every editor of one value has: it loads the value from the drive and can stop loading.
    /// </summary>
    public interface IEditValueViewModel : INotifyPropertyChanged
    {
        bool IsThinking { get; }

        Task LoadCurrentValueAsync();

        Task HaltLoadCurrentValueAsync();
    }
}
