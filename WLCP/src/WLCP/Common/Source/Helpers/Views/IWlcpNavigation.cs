namespace WLCP.Common.Source.Helpers.Views
{
    /// <summary>
    /// Navigation between the app's pages, as the view models use it.
    /// </summary>
    public interface IWlcpNavigation
    {
        /// <summary>
        /// Key of the current page (a WlcpNavigationService.PageKeys name).
        /// </summary>
        string CurrentPageKey { get; }

        /// <summary>
        /// Opens the page; the target screen reads the parameter once.
        /// </summary>
        void NavigateTo(WlcpNavigationService.PageKeys page, object parameter = null);

        void GoBack();
    }
}
