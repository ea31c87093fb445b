/*
 * Translates the app's page enum into string keys for the MvvmLight navigation service and
 * forwards navigation calls to it. The service is the only state, and it is held from
 * construction.
 */
using GalaSoft.MvvmLight.Views;

namespace WLCP.Common.Source.Helpers.Views
{
    /// <summary>
    /// IWlcpNavigation over the platform's navigation service, which maps each page key to its
    /// screen.
    /// </summary>
    public class WlcpNavigationService : IWlcpNavigation
    {
        /// <summary>
        /// The app's pages; the platform configures one screen per name.
        /// </summary>
        public enum PageKeys
        {
            /// <summary>
            /// Each member's name, taken with ToString, is the page key, so renaming a member
            /// changes the key that the platform must configure for its screen.
            /// </summary>
            Splash,
            Legal,
            Status,
            ParameterList,
            AlarmLog,
            AlarmDetails,
            ActiveAlarms,
            DeviceConnection,
            ParameterEditValueList,
            ParameterEditValueString,
            ParameterEditValueByteString,
            ParameterEditValueNumeric,
            ParameterEditValueDateTime,
            ParameterEditValueTimeDifference,
            ParameterEditValueArray,
            ParameterGraph,
            MotorSpeed,
            About,
            Settings,
            LcpBackup,
            Wizard,
            LcpRestore,
            Help
        }

        private readonly INavigationService _navigationService;

        public WlcpNavigationService(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public string CurrentPageKey => _navigationService.CurrentPageKey;

        public void NavigateTo(PageKeys page, object parameter = null)
        {
            // With no parameter, the one-argument overload is called, so a null is never handed to
            // the screen as a parameter.
            if (parameter == null)
            {
                _navigationService.NavigateTo(page.ToString());
            }
            else
            {
                _navigationService.NavigateTo(page.ToString(), parameter);
            }
        }

        public void GoBack()
        {
            _navigationService.GoBack();
        }
    }
}
