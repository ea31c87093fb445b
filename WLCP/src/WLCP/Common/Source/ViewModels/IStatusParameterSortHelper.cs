using WLCP.Core.Platform_features;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Configuration of one status tile, stored through ILocalData.
    /// </summary>
    public interface IStatusParameterSortHelper
    {
        /// <summary>
        /// Chart style of the tile.
        /// </summary>
        GraphStyle Style { get; set; }
    }
}
