using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public interface IArrayParameterFactory
    {
        /// <summary>
        /// Reads the array parameter and makes the editor of each of its elements.
        /// </summary>
        Task<IList<IEditViewModelChoice>> CreateAsync(IDeviceParameter parameter, CancellationToken token);
    }
}
