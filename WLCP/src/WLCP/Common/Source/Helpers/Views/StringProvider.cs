/*
 * Supplies the confirm and cancel button texts from the app's localized resources.
 */
using WLCP.Common.Resources;

namespace WLCP.Common.Source.Helpers.Views
{
    /// <summary>
    /// IStringProvider over AppResources.
    /// </summary>
    public class StringProvider : IStringProvider
    {
        public string ConfirmText => AppResources.General_Confirm;

        public string CancelText => AppResources.General_Cancel;
    }
}
