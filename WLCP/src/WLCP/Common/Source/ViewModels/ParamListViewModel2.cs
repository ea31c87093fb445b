using WLCP.Common.Source.Helpers.Device;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Core.Connection;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// The second parameter list: the groups the side menu expands in place.
    /// </summary>
    public class ParamListViewModel2 : ParameterListViewModel
    {
        public ParamListViewModel2(IDeviceConnection deviceConnection, IConverterCreator converterCreator, IWlcpNavigation navigation, ILogger logger)
            : base(deviceConnection, converterCreator, navigation, logger)
        {
        }
    }
}
