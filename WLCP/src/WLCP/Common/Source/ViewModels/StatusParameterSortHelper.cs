using WLCP.Core.Platform_features;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Stored form of a status tile's configuration; a plain class so JSON can rebuild it.
    /// </summary>
    public class StatusParameterSortHelper : IStatusParameterSortHelper
    {
        public GraphStyle Style { get; set; }
    }
}
