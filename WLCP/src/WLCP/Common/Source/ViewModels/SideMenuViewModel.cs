/*
 * Keeps the app's side menu state. The field _openSubMenu records which toggle is open, and the
 * Main, Quick, LCP copy and App settings flags are derived from it. Status, Alarm log and
 * Disconnect keep their own flags, which every toggle clears. Opening a toggle refills the single
 * SideMenuItems collection: the drive's menu groups are read for Main and Quick, and fixed page
 * rows are built for the others. Tapping a row or the search result goes through SelectItem, which
 * picks a page key and calls Open, and Open closes the menu before navigating. The parameter
 * search looks up a number on the drive, reads the value, and offers the result as a parameter
 * row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Connection;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Core.Device;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// The side menu of every screen: its toggles (Status, Main menu, Quick menu, Alarm log, LCP
    /// copy, App settings, Disconnect), the rows of the open one (the drive's menu groups, or the
    /// pages it leads to), the page each row opens, and the search of a parameter by number.
    /// </summary>
    public class SideMenuViewModel : WlcpViewModelBase
    {
        /// <summary>
        /// The toggles that open a list of rows.
        /// </summary>
        private enum SubMenu
        {
            /// <summary>
            /// None means no toggle's rows are shown; ToggleSubMenuAsync returns to it when the
            /// toggle that is already open is pressed again.
            /// </summary>
            None,
            Main,
            Quick,
            LcpCopy,
            AppSettings
        }

        private readonly IDeviceConnector _deviceConnector;
        private readonly IWlcpNavigation _navigation;
        private readonly IWlcpDialogService _dialogService;
        private readonly ILogger _logger;
        /// <summary>
        /// The single record of the open toggle. Set it, then call ShowToggles, rather than setting
        /// IsMainMenuSelected and its three siblings directly, or the flags and the rows can
        /// disagree.
        /// </summary>
        private SubMenu _openSubMenu;
        private bool _isStatusMenuSelected;
        private bool _isMainMenuSelected;
        private bool _isQuickMenuSelected;
        private bool _isAlarmMenuSelected;
        private bool _isLcpCopyMenuSelected;
        private bool _isAppSettingsSelected;
        private bool _isDisconnectButtonSelected;
        private bool _isLcpCopyPhoneMenuSelected;
        private bool _isLcpCopyModuleMenuSelected;
        private bool _isSideMenuOpen;
        /// <summary>
        /// Starts at -1 (no highlighted row) and is reset to -1 on every toggle change and on
        /// ClearSideMenuItemSelections.
        /// </summary>
        private int _selectedItemIndex = -1;
        private bool _isSearchOpen;
        private bool _isWaitingForSearchResults;
        private string _searchText;
        private SideMenuItemViewModel _searchParameterResult;

        public SideMenuViewModel(IDeviceConnector deviceConnector, IWlcpNavigation navigation, IWlcpDialogService dialogService, ILogger logger)
            : base(deviceConnector)
        {
            _deviceConnector = deviceConnector;
            _navigation = navigation;
            _dialogService = dialogService;
            _logger = logger;

            // RelayCommand takes an Action, so the async handlers here are async void and are not
            // awaited by the command. A second tap can start before the first finishes, and
            // UpdateSubMenuItemsAsync checks for that.
            ToggleStatusMenuCommand = new RelayCommand(ToggleStatusMenu);
            ToggleMainMenuCommand = new RelayCommand(ToggleMainMenu);
            ToggleQuickMenuCommand = new RelayCommand(ToggleQuickMenu);
            ToggleAlarmMenuCommand = new RelayCommand(ToggleAlarmMenu);
            ToggleLcpCopyMenuCommand = new RelayCommand(ToggleLcpCopyMenu);
            ToggleAppSettingsMenu = new RelayCommand(ToggleAppSettings);
            DisconnectCommand = new RelayCommand(Disconnect);
            // The tapped row arrives as the command parameter; SelectItem ignores null.
            ItemSelectedCommand = new RelayCommand<SideMenuItemViewModel>(SelectItem);
            OpenSearchCommand = new RelayCommand(OpenSearch);
            SearchParameterCommand = new RelayCommand(SearchParameter);
            CloseSearchCommand = new RelayCommand(CloseSearch);
        }

        /// <summary>
        /// Rows of the open toggle. The collection stays the same object (the screens keep it); a
        /// PropertyChanged of SideMenuItems tells that it was refilled.
        /// </summary>
        public ObservableCollection<SideMenuItemViewModel> SideMenuItems { get; } = new ObservableCollection<SideMenuItemViewModel>();

        /// <summary>
        /// Copied from the connection screen; true while the phone is on the drive's access point.
        /// </summary>
        public bool isConnectedToAccessPoint { get; set; }

        public bool IsStatusMenuSelected
        {
            get => _isStatusMenuSelected;
            // MvvmLight's Set raises PropertyChanged only when the value differs, and the private
            // setter keeps the change inside this class.
            private set => Set(ref _isStatusMenuSelected, value);
        }

        public bool IsMainMenuSelected
        {
            get => _isMainMenuSelected;
            private set => Set(ref _isMainMenuSelected, value);
        }

        public bool IsQuickMenuSelected
        {
            get => _isQuickMenuSelected;
            private set => Set(ref _isQuickMenuSelected, value);
        }

        public bool IsAlarmMenuSelected
        {
            get => _isAlarmMenuSelected;
            private set => Set(ref _isAlarmMenuSelected, value);
        }

        public bool IsLcpCopyMenuSelected
        {
            get => _isLcpCopyMenuSelected;
            private set => Set(ref _isLcpCopyMenuSelected, value);
        }

        public bool IsAppSettingsSelected
        {
            get => _isAppSettingsSelected;
            private set => Set(ref _isAppSettingsSelected, value);
        }

        public bool IsDisconnectButtonSelected
        {
            get => _isDisconnectButtonSelected;
            private set => Set(ref _isDisconnectButtonSelected, value);
        }

        /// <summary>
        /// True when LCP copy was opened for the backups on the phone.
        /// </summary>
        public bool IsLcpCopyPhoneMenuSelected
        {
            get => _isLcpCopyPhoneMenuSelected;
            // Unlike the other flags, this setter is public, so other screens can change the
            // phone-or-drive choice too.
            set => Set(ref _isLcpCopyPhoneMenuSelected, value);
        }

        /// <summary>
        /// True when LCP copy was opened for the backups on the drive.
        /// </summary>
        public bool IsLcpCopyModuleMenuSelected
        {
            get => _isLcpCopyModuleMenuSelected;
            set => Set(ref _isLcpCopyModuleMenuSelected, value);
        }

        /// <summary>
        /// False closes the side menu.
        /// </summary>
        public bool IsSideMenuOpen
        {
            get => _isSideMenuOpen;
            private set => Set(ref _isSideMenuOpen, value);
        }

        /// <summary>
        /// Position of the highlighted row, -1 for none.
        /// </summary>
        public int SelectedItemIndex
        {
            get => _selectedItemIndex;
            private set => Set(ref _selectedItemIndex, value);
        }

        public bool IsSearchOpen
        {
            get => _isSearchOpen;
            private set => Set(ref _isSearchOpen, value);
        }

        public bool IsWaitingForSearchResults
        {
            get => _isWaitingForSearchResults;
            private set => Set(ref _isWaitingForSearchResults, value);
        }

        /// <summary>
        /// The parameter number to search, e.g. "1-20".
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set => Set(ref _searchText, value);
        }

        /// <summary>
        /// The parameter the last search found, null for none.
        /// </summary>
        public SideMenuItemViewModel SearchParameterResult
        {
            get => _searchParameterResult;
            private set => Set(ref _searchParameterResult, value);
        }

        public RelayCommand ToggleStatusMenuCommand { get; }

        public RelayCommand ToggleMainMenuCommand { get; }

        public RelayCommand ToggleQuickMenuCommand { get; }

        public RelayCommand ToggleAlarmMenuCommand { get; }

        public RelayCommand ToggleLcpCopyMenuCommand { get; }

        public RelayCommand ToggleAppSettingsMenu { get; }

        /// <summary>
        /// Asks, then disconnects the drive and opens the connection page.
        /// </summary>
        public RelayCommand DisconnectCommand { get; }

        /// <summary>
        /// Opens the page of a row or of the search result.
        /// </summary>
        public RelayCommand<SideMenuItemViewModel> ItemSelectedCommand { get; }

        public RelayCommand OpenSearchCommand { get; }

        /// <summary>
        /// Searches the drive for the parameter numbered SearchText.
        /// </summary>
        public RelayCommand SearchParameterCommand { get; }

        public RelayCommand CloseSearchCommand { get; }

        /// <summary>
        /// The drive's group of a group row, which then is the highlighted row.
        /// </summary>
        public IDeviceParameterGroup GetMenuGroup(SideMenuItemViewModel item)
        {
            // IndexOf gives -1 when the item is not one of the current rows, for example after a
            // refill built new row objects; the highlight is then cleared. Group is null for rows
            // that are not drive groups.
            SelectedItemIndex = SideMenuItems.IndexOf(item);
            return item.Group;
        }

        /// <summary>
        /// Closes every toggle and row. The LCP copy choice (phone or drive) stays for the LCP copy
        /// screen.
        /// </summary>
        public void ClearSideMenuItemSelections()
        {
            // Setting None before ShowToggles makes all four toggle flags false.
            _openSubMenu = SubMenu.None;
            ShowToggles();
            IsStatusMenuSelected = false;
            IsAlarmMenuSelected = false;
            IsDisconnectButtonSelected = false;
            SelectedItemIndex = -1;
            // Showing an empty list empties the rows and still raises PropertyChanged for
            // SideMenuItems, so screens see the cleared menu.
            ShowItems(new List<SideMenuItemViewModel>());
        }

        /// <summary>
        /// Reads the rows of the open toggle again (e.g. in a new language).
        /// </summary>
        public async Task UpdateSubMenuItemsAsync()
        {
            // Takes a copy of the open toggle before any await, because a tap during the drive's
            // answer can change _openSubMenu.
            var menu = _openSubMenu;
            var items = new List<SideMenuItemViewModel>();
            switch (menu)
            {
                case SubMenu.Main:
                    // Main shows the drive's Extended menu; Quick shows a Wizard row first and
                    // then the Normal menu. For None no case matches and the list stays empty.
                    items.AddRange(await ReadMenuAsync(MenuType.Extended));
                    break;

                case SubMenu.Quick:
                    items.Add(new SideMenuItemViewModel(SideMenuItemViewModel.ItemType.Wizard, AppResources.SideMenu_Wizard));
                    items.AddRange(await ReadMenuAsync(MenuType.Normal));
                    break;

                case SubMenu.LcpCopy:
                    items.Add(new SideMenuItemViewModel(SideMenuItemViewModel.ItemType.LcpCopyPhone, AppResources.SideMenu_LcpCopyPhone));
                    items.Add(new SideMenuItemViewModel(SideMenuItemViewModel.ItemType.LcpCopyModule, AppResources.SideMenu_LcpCopyModule));
                    break;

                case SubMenu.AppSettings:
                    items.Add(new SideMenuItemViewModel(SideMenuItemViewModel.ItemType.Settings, AppResources.Settings_Title));
                    items.Add(new SideMenuItemViewModel(SideMenuItemViewModel.ItemType.Help, AppResources.SideMenu_Help));
                    items.Add(new SideMenuItemViewModel(SideMenuItemViewModel.ItemType.About, AppResources.About_Title));
                    break;
            }

            // A toggle changed while the drive answered: its own reading fills the rows.
            if (menu == _openSubMenu)
            {
                // Example: Main is tapped, then Quick before the drive answers. When Main's read
                // completes, menu is Main but _openSubMenu is Quick, so Main's rows are dropped
                // and only Quick's rows are shown.
                ShowItems(items);
            }
        }

        /// <summary>
        /// The drive's groups of the menu; none without a drive or when it fails to answer.
        /// </summary>
        private async Task<IList<SideMenuItemViewModel>> ReadMenuAsync(MenuType menuType)
        {
            var items = new List<SideMenuItemViewModel>();
            // The base class's Device is copied to a local once, so the check and the read below
            // use the same object.
            var device = Device;
            if (device == null)
            {
                return items;
            }

            try
            {
                IList<IDeviceParameterGroup> groups = null;
                // groups is assigned inside the lambda. It stays null when the drive returns
                // nothing, and the ?? on the next line turns that into no rows. Rows are added
                // only after the await, so a failure leaves the list fully empty, never half
                // filled.
                await RunThinkingAsync(async () => groups = await device.GetMenuAsync(menuType, CancellationToken));
                foreach (var group in groups ?? new List<IDeviceParameterGroup>())
                {
                    items.Add(new SideMenuItemViewModel(group));
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                // Cancellation, caught above, is silent; any other failure is logged here as a
                // warning, and the method still returns the empty list. _logger may be null.
                _logger?.Warning("Reading the drive's menu failed", e);
            }

            return items;
        }

        private void ShowItems(IList<SideMenuItemViewModel> items)
        {
            // Clearing and adding one at a time raises a collection change per row. The closing
            // RaisePropertyChanged marks the moment the refill is complete.
            SideMenuItems.Clear();
            foreach (var item in items)
            {
                SideMenuItems.Add(item);
            }

            RaisePropertyChanged(nameof(SideMenuItems));
        }

        private void ShowToggles()
        {
            // At most one of these four is true: exactly the open toggle, or none when
            // _openSubMenu is None.
            IsMainMenuSelected = _openSubMenu == SubMenu.Main;
            IsQuickMenuSelected = _openSubMenu == SubMenu.Quick;
            IsLcpCopyMenuSelected = _openSubMenu == SubMenu.LcpCopy;
            IsAppSettingsSelected = _openSubMenu == SubMenu.AppSettings;
        }

        /// <summary>
        /// Opens the toggle's rows, or closes them when they are open.
        /// </summary>
        private async Task ToggleSubMenuAsync(SubMenu subMenu)
        {
            // Pressing the open toggle closes it. For example, with Main open, Main gives None and
            // Quick gives Quick.
            _openSubMenu = _openSubMenu == subMenu ? SubMenu.None : subMenu;
            ShowToggles();
            IsStatusMenuSelected = false;
            IsAlarmMenuSelected = false;
            IsDisconnectButtonSelected = false;
            SelectedItemIndex = -1;
            // The side menu stays open here, because a toggle only changes the rows; Open is what
            // closes it.
            IsSideMenuOpen = true;
            // Awaited, so the rows of the new toggle, or none for None, are in place before this
            // task completes.
            await UpdateSubMenuItemsAsync();
        }

        private async void ToggleMainMenu()
        {
            await ToggleSubMenuAsync(SubMenu.Main);
        }

        private async void ToggleQuickMenu()
        {
            await ToggleSubMenuAsync(SubMenu.Quick);
        }

        private async void ToggleLcpCopyMenu()
        {
            await ToggleSubMenuAsync(SubMenu.LcpCopy);
        }

        private async void ToggleAppSettings()
        {
            await ToggleSubMenuAsync(SubMenu.AppSettings);
        }

        private void ToggleStatusMenu()
        {
            // The order matters: ClearSideMenuItemSelections sets IsStatusMenuSelected to false,
            // so the flag is set to true only after it.
            ClearSideMenuItemSelections();
            IsStatusMenuSelected = true;
            Open(WlcpNavigationService.PageKeys.Status);
        }

        private void ToggleAlarmMenu()
        {
            ClearSideMenuItemSelections();
            IsAlarmMenuSelected = true;
            Open(WlcpNavigationService.PageKeys.AlarmLog);
        }

        private void SelectItem(SideMenuItemViewModel item)
        {
            if (item == null)
            {
                return;
            }

            // A search result is not one of SideMenuItems, so its index is -1 and the previous
            // highlight is kept.
            var index = SideMenuItems.IndexOf(item);
            if (index >= 0)
            {
                SelectedItemIndex = index;
            }

            switch (item.Type)
            {
                case SideMenuItemViewModel.ItemType.SidemenuParameters:
                case SideMenuItemViewModel.ItemType.StatusParameters:
                    // Both kinds of group row open the same parameter list page, with the group as
                    // the navigation parameter.
                    Open(WlcpNavigationService.PageKeys.ParameterList, item.Group);
                    break;

                case SideMenuItemViewModel.ItemType.Parameter:
                    // CloseSearch clears SearchParameterResult, but item is still held here, so
                    // its parameter reaches the edit page.
                    CloseSearch();
                    Open(GetEditPage(item.Parameter), item.Parameter);
                    break;

                case SideMenuItemViewModel.ItemType.LcpCopyPhone:
                    // Phone and drive both open the same page key; only this pair of exclusive
                    // flags tells which one was chosen.
                    IsLcpCopyModuleMenuSelected = false;
                    IsLcpCopyPhoneMenuSelected = true;
                    Open(WlcpNavigationService.PageKeys.LcpBackup);
                    break;

                case SideMenuItemViewModel.ItemType.LcpCopyModule:
                    IsLcpCopyPhoneMenuSelected = false;
                    IsLcpCopyModuleMenuSelected = true;
                    Open(WlcpNavigationService.PageKeys.LcpBackup);
                    break;

                case SideMenuItemViewModel.ItemType.Wizard:
                    Open(WlcpNavigationService.PageKeys.Wizard);
                    break;

                case SideMenuItemViewModel.ItemType.Settings:
                    Open(WlcpNavigationService.PageKeys.Settings);
                    break;

                case SideMenuItemViewModel.ItemType.Help:
                    Open(WlcpNavigationService.PageKeys.Help);
                    break;

                case SideMenuItemViewModel.ItemType.About:
                    Open(WlcpNavigationService.PageKeys.About);
                    break;
            }
        }

        /// <summary>
        /// The edit page of a parameter, by the kind of its value: a value chosen from options, a
        /// byte string, a date, a time span, a number, else a text.
        /// </summary>
        private static WlcpNavigationService.PageKeys GetEditPage(IDeviceParameter parameter)
        {
            // The order of checks decides the page: array first, then value options, then the
            // type. An array parameter that has options still gets the array page, and an Integer
            // parameter with options gets the value-list page.
            if (parameter.IsArray)
            {
                return WlcpNavigationService.PageKeys.ParameterEditValueArray;
            }

            // Options can sit on the parameter itself, when it is an IDeviceNameValueParameter, or
            // on its Value. A missing value or list gives null, and null > 0 is false, so it
            // counts as having no options.
            if ((parameter as IDeviceNameValueParameter)?.ValueOptions?.Count > 0 || parameter.Value?.ValueOptions?.Count > 0)
            {
                return WlcpNavigationService.PageKeys.ParameterEditValueList;
            }

            switch (parameter.Type)
            {
                case ParameterType.ByteString:
                    return WlcpNavigationService.PageKeys.ParameterEditValueByteString;

                case ParameterType.Date:
                case ParameterType.TimeDate:
                case ParameterType.TimeOfDay:
                    return WlcpNavigationService.PageKeys.ParameterEditValueDateTime;

                case ParameterType.Time:
                    return WlcpNavigationService.PageKeys.ParameterEditValueTimeDifference;

                case ParameterType.Integer:
                case ParameterType.Decimal:
                case ParameterType.Numeric:
                case ParameterType.FloatType:
                case ParameterType.LocalValue:
                case ParameterType.Continuous:
                case ParameterType.Discrete:
                    return WlcpNavigationService.PageKeys.ParameterEditValueNumeric;

                // Any type not listed above, including ones added later to ParameterType, is
                // edited as text.
                default:
                    return WlcpNavigationService.PageKeys.ParameterEditValueString;
            }
        }

        private void Open(WlcpNavigationService.PageKeys page, object parameter = null)
        {
            // The menu is closed before navigating, so the new page is not shown under an open
            // menu.
            IsSideMenuOpen = false;
            _navigation.NavigateTo(page, parameter);
        }

        private async void Disconnect()
        {
            // The Disconnect button stays highlighted while the dialog is up and is turned off
            // again when the user cancels.
            IsDisconnectButtonSelected = true;
            // If neither dialog callback runs, confirmed stays false and nothing is disconnected.
            var confirmed = false;
            await _dialogService.ShowDisconnectDialogAsync(AppResources.SideMenu_DisconnectTitle, AppResources.SideMenu_DisconnectMessage,
                AppResources.General_Cancel, AppResources.General_Disconnect, () => confirmed = true, () => confirmed = false);
            if (!confirmed)
            {
                IsDisconnectButtonSelected = false;
                return;
            }

            // Selections are cleared and the connection page is opened only after the disconnect
            // has finished.
            await RunThinkingAsync(_deviceConnector.DisconnectAsync);
            ClearSideMenuItemSelections();
            Open(WlcpNavigationService.PageKeys.DeviceConnection);
        }

        private void OpenSearch()
        {
            IsSearchOpen = true;
        }

        private async void SearchParameter()
        {
            // Device and the trimmed text are read once, so the lookup and the value read both use
            // the same drive and the same number.
            var device = Device;
            var searchText = SearchText?.Trim();
            // The old result is removed before any check, so an empty search or a missing drive
            // shows no result rather than a stale one.
            SearchParameterResult = null;
            // Text of only spaces trims to empty, so no search starts.
            if (device == null || string.IsNullOrEmpty(searchText))
            {
                return;
            }

            // The finally block resets this flag on success, on failure and on cancellation alike.
            IsWaitingForSearchResults = true;
            try
            {
                await RunThinkingAsync(async () =>
                {
                    var parameter = await device.FindParameterAsync(searchText, CancellationToken);
                    // An unknown number that comes back as null, without an exception, also leaves
                    // the result null.
                    if (parameter != null)
                    {
                        var value = await device.GetParameterValueAsync(parameter, CancellationToken);
                        // The unit is added only when both the value and the unit are non-empty.
                        // For example, value "50" with unit "Hz" gives "50 Hz", an empty unit
                        // gives "50", and a null value stays null.
                        SearchParameterResult = new SideMenuItemViewModel(parameter,
                            string.IsNullOrEmpty(parameter.Unit) || string.IsNullOrEmpty(value) ? value : $"{value} {parameter.Unit}");
                    }
                });
            }
            catch (Exception e)
            {
                // A number the drive does not know (or cannot read) finds nothing.
                _logger?.Info($"No parameter {searchText}: {e.Message}");
            }
            finally
            {
                // The reset runs even when the lookup threw, so the waiting indicator never stays
                // on.
                IsWaitingForSearchResults = false;
            }
        }

        /// <summary>
        /// Resets all search state; SelectItem also calls this before opening a found parameter.
        /// </summary>
        private void CloseSearch()
        {
            IsSearchOpen = false;
            IsWaitingForSearchResults = false;
            // The text is set to an empty string rather than null, so the search box shows
            // nothing.
            SearchText = string.Empty;
            SearchParameterResult = null;
        }
    }
}
