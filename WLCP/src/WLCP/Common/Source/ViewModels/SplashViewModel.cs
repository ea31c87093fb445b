using System.Threading.Tasks;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Core.Platform_features;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Start screen: takes the phone language, then shows the legal terms until they are accepted,
    /// and the device connection after that.
    /// </summary>
    public class SplashViewModel : WlcpViewModelBase
    {
        private readonly IPlatformFeatures _platformFeatures;
        private readonly ISettings _settings;
        private readonly IWlcpNavigation _navigation;

        public SplashViewModel(IPlatformFeatures platformFeatures, ISettings settings, IWlcpNavigation navigation)
        {
            _platformFeatures = platformFeatures;
            _settings = settings;
            _navigation = navigation;
        }

        public override Task ResumeAsync()
        {
            _platformFeatures.ResolvePhoneLanguage();

            _navigation.NavigateTo(_settings.IsLegalAccepted
                ? WlcpNavigationService.PageKeys.DeviceConnection
                : WlcpNavigationService.PageKeys.Legal);

            return Task.CompletedTask;
        }
    }
}
