using WLCP.Common.Resources;
using WLCP.Core.Platform_features;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// About screen: the app version and the legal terms.
    /// </summary>
    public class AboutViewModel : WlcpViewModelBase
    {
        private readonly IPlatformFeatures _platformFeatures;

        public AboutViewModel(IPlatformFeatures platformFeatures)
        {
            _platformFeatures = platformFeatures;
            Title = AppResources.About_Title;
        }

        /// <summary>
        /// "Version 1.2.3".
        /// </summary>
        public string VersionText => $"{AppResources.About_VersionText} {_platformFeatures.GetAppVersion()}";

        /// <summary>
        /// The legal terms, as HTML.
        /// </summary>
        public string LegalText => AppResources.Legal_Text;
    }
}
