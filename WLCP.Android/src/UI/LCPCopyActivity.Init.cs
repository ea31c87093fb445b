using GalaSoft.MvvmLight.Helpers;
using WLCP.Common.Resources;

namespace WLCP.Android.UI
{
    public partial class LCPCopyActivity
    {
        /// <summary>
        /// Fills the list from the restore view model, binds the title, subtitle, filler and
        /// selection texts to their sources, and wires the toolbar and the buttons.
        /// </summary>
        private void Init()
        {
            LCPRestoreListView.Adapter = LCPRestoreVm.Files.GetAdapter(RestoreListViewHolderTemplate);

            // The view model raises Files whenever the list or the selection changes.
            _listBinding = this.SetBinding(() => LCPRestoreVm.Files).WhenSourceChanges(RestoreListViewTemplate);
            _titleBinding = this.SetBinding(() => LCPRestoreVm.Title, () => TitleTextView.Text);
            _subtitleBinding = this.SetBinding(() => SideMenuVM.IsLcpCopyPhoneMenuSelected, () => LCPCopySubTitleTextView.Text)
                .ConvertSourceToTarget(isPhone => isPhone ? LCPCopyVm.LcpCopyPhoneTitle : LCPCopyVm.LcpCopyDriveTitle);
            _emptyTextViewBinding = this.SetBinding(() => SideMenuVM.IsLcpCopyPhoneMenuSelected, () => EmptyListViewFiller.Text)
                .ConvertSourceToTarget(isPhone => isPhone ? AppResources.Lcp_NoBackupsPhone : AppResources.Lcp_NoBackupsDrive);
            _selectedCountBinding = this.SetBinding(() => LCPRestoreVm.SelectedCount).WhenSourceChanges(NotifyUpdatedSelectedCount);
            _isAllSelectedBinding = this.SetBinding(() => LCPRestoreVm.SelectedCount)
                .WhenSourceChanges(() => SelectAllCheckbox.Checked = LCPRestoreVm.Files.Count > 0 && LCPRestoreVm.SelectedCount == LCPRestoreVm.Files.Count);

            BottomNavigationView.NavigationItemSelected += ToolbarClicked;
            SelectAllCheckbox.Click += SelectAllClicked;
            CopyButton.Click += CopyClicked;
            RestoreButton.Click += RestoreClicked;
        }
    }
}
