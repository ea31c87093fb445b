using WLCP.Common.Source.Helpers;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Helpers;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// Status, side menu and alarms (part 2), as the locator registers them.
    /// </summary>
    public partial class AppWiring
    {
        partial void RegisterStatusPart()
        {
            Ioc.Register<IAlarmLogTemplateService, AlarmLogTemplateService>();
            Ioc.Register<StatusViewModel>();
            Ioc.Register<AlarmLogViewModel>();
            Ioc.Register<AlarmParameterListViewModel>();
            Ioc.Register<ActiveAlarmsViewModel>();
            Ioc.Register<SideMenuViewModel>();
        }
    }
}
