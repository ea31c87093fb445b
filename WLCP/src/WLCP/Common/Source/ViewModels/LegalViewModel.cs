/*
 * Shows the legal terms and, once the user accepts them, stores the acceptance in the settings and
 * opens the device connection page. The constructor sets the title and builds the accept command.
 * The text and label properties read the app resources on each get.
 */
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.Helpers.Views;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Legal terms: accepting them is stored and leads on to the device connection.
    /// </summary>
    public class LegalViewModel : WlcpViewModelBase
    {
        private readonly ISettings _settings;
        private readonly IWlcpNavigation _navigation;

        public LegalViewModel(ISettings settings, IWlcpNavigation navigation)
        {
            _settings = settings;
            _navigation = navigation;
            Title = AppResources.Legal_Title;
            AcceptCommand = new RelayCommand(Accept);
        }

        /// <summary>
        /// The terms, as HTML.
        /// </summary>
        public string LegalText => AppResources.Legal_Text;

        public string AcceptString => AppResources.Legal_Accept;

        public RelayCommand AcceptCommand { get; }

        private void Accept()
        {
            // The flag is set before navigating, so the settings already hold the acceptance when
            // the connection page opens.
            _settings.IsLegalAccepted = true;
            _navigation.NavigateTo(WlcpNavigationService.PageKeys.DeviceConnection);
        }
    }
}
