/*
 * Runs the Android screen that lists LCP files from either the phone or the drive and lets the
 * user restore one, delete or export several, import, or open a backup dialog. Each action is
 * carried out by view models taken from ViewModelLocator. The bottom navigation only sets
 * CopyRestoreMode on the restore view model. A binding attached in OnResume reacts to that change
 * by calling ChangeMode, which reconfigures the list, the buttons and the title; for Import it
 * also runs the whole import. On Android 6 and later, export and import may first need a runtime
 * storage permission, and the answer arrives in OnRequestPermissionsResult. While
 * isModeBindingResetSkipped is set, the next pause/resume pair neither detaches nor re-creates the
 * mode binding.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.UI.Fragments;
using WLCP.Android.Util;
using WLCP.Common.Source.Helpers.LCPCopyModels.LCPRestoreModel;
using WLCP.Common.Source.ViewModels;
namespace WLCP.Android.UI
{
    [Activity(WindowSoftInputMode = SoftInput.AdjustResize)]
    public partial class LCPCopyActivity : SideMenuActivityBase
    {
        #region Properties

        /// <summary>
        /// Static properties read ViewModelLocator.Current on every access, so each call sees
        /// whichever instance the locator holds at that moment. LCPCopyVm supplies labels, export
        /// titles and ConfirmImportAsync.
        /// </summary>
        private static LCPBackupViewModel LCPCopyVm => ViewModelLocator.Current.LCPBackupVm;

        private static LCPRestoreViewModel LCPRestoreVm => ViewModelLocator.Current.LCPRestoreVm;

        private static SideMenuViewModel SideMenuVM => ViewModelLocator.Current.SideMenu;

        private static DeviceConnectionViewModel ConnectionVm => ViewModelLocator.Current.DeviceConnection;

        private ListView _lcpRestoreListView;
        /// <summary>
        /// Each view property looks up its view on first access and caches it. A null lookup result
        /// is not cached, so a later access tries again; none of these properties may be used
        /// before SetContentView in OnCreate.
        /// </summary>
        public ListView LCPRestoreListView => _lcpRestoreListView ?? (_lcpRestoreListView = FindViewById<ListView>(Resource.Id.restore_list_view));

        private Button _copyButton;
        private Button CopyButton => _copyButton ?? (_copyButton = FindViewById<Button>(Resource.Id.copy_button));

        private Button _restorebutton;        
        private Button RestoreButton => _restorebutton ?? (_restorebutton = FindViewById<Button>(Resource.Id.restore_button));

        private TextView _lcpCopySubTitleTextView;
        private TextView LCPCopySubTitleTextView => _lcpCopySubTitleTextView ?? (_lcpCopySubTitleTextView = FindViewById<TextView>(Resource.Id.lcp_copy_subtitle_text));

        private RelativeLayout _progressBar;
        private RelativeLayout ProgressBar => _progressBar ?? (_progressBar = FindViewById<RelativeLayout>(Resource.Id.loading_layout));

        private View _loadingPaddingView;
        public View LoadingPaddingView => _loadingPaddingView ?? (_loadingPaddingView = FindViewById<View>(Resource.Id.loading_padding));

        private RelativeLayout _selectAllWrapper;
        public RelativeLayout SelectAllWrapper => _selectAllWrapper ?? (_selectAllWrapper = FindViewById<RelativeLayout>(Resource.Id.select_all_wrapper));

        private CheckBox _selectAllCheckbox;
        public CheckBox SelectAllCheckbox => _selectAllCheckbox ?? (_selectAllCheckbox = FindViewById<CheckBox>(Resource.Id.selectall_checkbox));

        private TextView _selectAllText;
        public TextView SelectAllText => _selectAllText ?? (_selectAllText = FindViewById<TextView>(Resource.Id.selectall_text));

        private TextView _selectedCount;
        public TextView SelectedCount => _selectedCount ?? (_selectedCount = FindViewById<TextView>(Resource.Id.selected_count));

        private TextView _selectedCountText;
        public TextView SelectedCountText => _selectedCountText ?? (_selectedCountText = FindViewById<TextView>(Resource.Id.selectedcount_text));

        private TextView _emptyListViewFiller;
        public TextView EmptyListViewFiller => _emptyListViewFiller ?? (_emptyListViewFiller = FindViewById<TextView>(Resource.Id.lcp_filler));

        private BottomNavigationView _bottomNavigationView;
        public BottomNavigationView BottomNavigationView => _bottomNavigationView ?? (_bottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation));

        #endregion

        #region Visibility Bindings
        private Binding _listBinding;
        private Binding _progressBarBinding;
        private Binding _titleBinding;
        private Binding _subtitleBinding;
        private Binding _selectedCountBinding;
        private Binding _isAllSelectedBinding;
        private Binding _emptyTextViewBinding;
        private Binding _modeBinding;
        /// <summary>
        /// When true, the next OnPause keeps _modeBinding attached and the next OnResume does not
        /// create a new one. OnResume clears the flag afterwards, so one set covers exactly one
        /// pause/resume pair.
        /// </summary>
        private bool isModeBindingResetSkipped;
        #endregion

        #region Lifecycle Events

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Must run before any of the lazily found view properties are read.
            SetContentView(Resource.Layout.activity_lcp_copy);

            // Adjusts UI accordingly
            ShowFloatingButton(false);
            ShowGeneralStatusBar(false);

            // The copy button carries the cancel label; CopyClicked treats it as abort or
            // clear-selection depending on mode and state.
            CopyButton.Text = LCPCopyVm.CancelLabel;
            RestoreButton.Text = LCPCopyVm.LcpRestoreTitle;

            SelectedCountText.Text = LCPCopyVm.LCPCopySelectedText;

            SelectAllText.Text = LCPCopyVm.SelectAllLabel;

            Init();

            // Shows or hides the loading overlay whenever LCPRestoreVm.IsThinking changes.
            _progressBarBinding = this.SetBinding(() => LCPRestoreVm.IsThinking).WhenSourceChanges(HandleIsThinking);

            // Only one source is loaded: the phone list if the phone menu entry was chosen,
            // otherwise the drive list if the module entry was. If neither flag is set, nothing is
            // loaded. A false result from the load shows the empty-list filler text.
            if (SideMenuVM.IsLcpCopyPhoneMenuSelected)
            {
                if (!(await LCPRestoreVm.MakePhoneFileItemsAsync()))
                {
                    EmptyListViewFiller.Visibility = ViewStates.Visible;
                }
            }
            else if (SideMenuVM.IsLcpCopyModuleMenuSelected)
            {
                if (!(await LCPRestoreVm.MakeDriveFileItemsAsync()))
                {
                    EmptyListViewFiller.Visibility = ViewStates.Visible;
                }
            }

        }

        protected override async void OnResume()
        {
            base.OnResume();

            if (!isModeBindingResetSkipped)
            {
                // Binds mode changes to ChangeMode; every later assignment to CopyRestoreMode
                // reconfigures the screen while this binding is attached.
                _modeBinding = this.SetBinding(() => LCPRestoreVm.CopyRestoreMode).WhenSourceChanges(() => ChangeMode(LCPRestoreVm.CopyRestoreMode));
            }
            // Reset after the check so that the skip applies to a single resume only.
            isModeBindingResetSkipped = false;
        }
        protected override void OnPause()
        {
            base.OnPause();
            if (!isModeBindingResetSkipped)
            {
                // The binding is detached while paused, so mode changes made during the pause do
                // not reach ChangeMode until OnResume binds again.
                _modeBinding.Detach();
            }
        }

        protected override async void OnDestroy()
        {
            base.OnDestroy();

            // Runs after base.OnDestroy and the method is async void, so the temporary-file
            // deletion may still be running after the activity is gone.
            await LCPRestoreVm.DeleteTempFilesFromLocalStorage();
        }

        public override void OnBackPressed()
        {
            // In Delete or Export mode, Back returns to Copy mode through the mode binding. In
            // every other mode the press does nothing, because base.OnBackPressed is not called.
            if (LCPRestoreVm.CopyRestoreMode == LCPRestoreViewModel.RestoreMode.Delete ||
                LCPRestoreVm.CopyRestoreMode == LCPRestoreViewModel.RestoreMode.Export)
            {
                LCPRestoreVm.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Copy;
            }
        }

        private void HandleIsThinking()
        {
            if(LCPRestoreVm.IsThinking)
            {
                ProgressBar.Visibility = ViewStates.Visible;
            }
            else
            {
                ProgressBar.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// With isCancelable true the copy button stays enabled so the user can abort. EnableUI
        /// only touches the copy button when isCancelable is false, so DisableUI(false) must be
        /// paired with EnableUI(false) to turn that button back on.
        /// </summary>
        private void DisableUI(bool isCancelable = true)
        {
            LCPRestoreListView.Enabled = false;
            RestoreButton.Enabled = false;
            if (!isCancelable)
            {
                CopyButton.Enabled = false;
            }
        }

        private void EnableUI(bool isCancelable = true)
        {
            LCPRestoreListView.Enabled = true;
            RestoreButton.Enabled = true;
            if (!isCancelable)
            {
                CopyButton.Enabled = true;
            }
        }

        #endregion

        #region LCP Copy Item Interaction

        /// <summary>
        /// Each menu item only assigns a mode; the mode binding then calls ChangeMode. Backup also
        /// opens the backup dialog, and ChangeMode has no Backup case, so the screen itself stays
        /// as it was. Unknown item ids are ignored.
        /// </summary>
        private void ToolbarClicked(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.restore_copy:
                    LCPRestoreVm.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Backup;
                    StartLCPBackupFragment();
                    break;
                case Resource.Id.restore_menu:
                    LCPRestoreVm.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Copy;
                    break;
                case Resource.Id.restore_export:
                    LCPRestoreVm.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Export;
                    break;
                case Resource.Id.restore_import:
                    LCPRestoreVm.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Import;
                    break;
                case Resource.Id.restore_delete:
                    LCPRestoreVm.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Delete;
                    break;
            }
        }

        /// <summary>
        /// Select all the checkboxes on the screen
        /// </summary>
        private void SelectAllClicked(object sender, EventArgs e)
        {
            // Reads the checkbox after the click has toggled it, so the new state is passed on.
            LCPRestoreVm.SelectAll(SelectAllCheckbox.Checked);
        }

        private void CopyClicked(object sender, EventArgs e)
        {
            // In Copy mode, a true StopPollingParameters counts as the user aborting a running
            // transfer: the token is reset and the list and restore button are enabled again.
            // Otherwise the selection is cleared only while the restore button is enabled. In
            // every other mode the click always clears the selection.
            if (LCPRestoreVm.CopyRestoreMode == LCPRestoreViewModel.RestoreMode.Copy)
            {
                if (LCPRestoreVm.StopPollingParameters)
                {
                    //User aborted the transaction
                    LCPRestoreVm.ResetCancellationToken();
                    EnableUI(true);
                }
                else if (LCPRestoreVm.StopPollingParameters || RestoreButton.Enabled)
                {
                    LCPRestoreVm.SelectAll(false);
                }
            }
            else
            {
                LCPRestoreVm.SelectAll(false);
            }
        }

        /// <summary>
        /// Restore button clicked
        /// </summary>
        private async void RestoreClicked(object sender, EventArgs e)
        {


            if (LCPRestoreVm.CopyRestoreMode == LCPRestoreViewModel.RestoreMode.Copy)
            {
                // The copy button stays enabled during ConfirmAsync so the user can cancel; the
                // list and restore button come back when it finishes.
                DisableUI();

                await LCPRestoreVm.ConfirmAsync();

                EnableUI();
            }
            else if (LCPRestoreVm.CopyRestoreMode == LCPRestoreViewModel.RestoreMode.Delete)
            {
                // After a confirmed delete, the selection is reset with the same call ChangeMode
                // uses when a mode is entered. The filler text is shown once no files remain.
                if (await LCPRestoreVm.ConfirmDeleteAsync())
                {
                    LCPRestoreVm.ItemSelectedChanged(0, false, true);
                }

                if (LCPRestoreVm.Files.Count == 0)
                {
                    EmptyListViewFiller.Visibility = ViewStates.Visible;
                }
            }
            else if (LCPRestoreVm.CopyRestoreMode == LCPRestoreViewModel.RestoreMode.Export)
            {
                //changing mode activates binding again so to prevent that we skip it
                isModeBindingResetSkipped = true;
                // If permission is already granted, the export runs now. Otherwise the request
                // goes out with code 0, and the export runs from OnRequestPermissionsResult
                // instead.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)//checks if user granted storage permission for Android 6+
                {
                    if (RequestStoragePermission(0))
                    {
                        await LCPRestoreVm.ConfirmExportAsync(true);
                    }
                }
                else
                {
                    await LCPRestoreVm.ConfirmExportAsync(true);
                }
            }
        }

        /// <summary>
        /// Request storage permission
        /// </summary>
        /// <param name="requestCode">Selects which operation to do after accepting/declining permission request</param>
        public bool RequestStoragePermission(int requestCode)
        {
            // A request is made only when neither the read nor the write permission is granted. If
            // either one is granted, the method returns true at once. The requestCode comes back
            // in OnRequestPermissionsResult: 0 continues export, 1 continues import.
            string[] permissions = { global::Android.Manifest.Permission.ReadExternalStorage, global::Android.Manifest.Permission.WriteExternalStorage };

            if (PermissionChecker.CheckSelfPermission(this, permissions[0]) != PermissionChecker.PermissionGranted && PermissionChecker.CheckSelfPermission(this, permissions[1]) != PermissionChecker.PermissionGranted)
            {
                ActivityCompat.ShouldShowRequestPermissionRationale(this, global::Android.Manifest.Permission.WriteExternalStorage);
                ActivityCompat.RequestPermissions(this, permissions, requestCode);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Both codes wait 500 ms before acting and set the skip flag again. Only grantResults[0],
        /// the read permission, decides the outcome. An empty array, as from a cancelled request,
        /// counts as denied. Other codes are ignored.
        /// </summary>
        public async override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == 0)
            {
                await Task.Delay(500);
                //changing mode activates binding again so to prevent that we skip it
                isModeBindingResetSkipped = true;
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)//accepted access
                {
                    await LCPRestoreVm.ConfirmExportAsync(true);
                }
                else//disallowed access
                {
                    await LCPRestoreVm.ConfirmExportAsync(false);
                }
            }
            // Finishes the import that ChangeMode left waiting. It runs the import with the grant
            // result and reloads the list from the chosen source. It then re-enables the controls
            // including the copy button, undoing DisableUI(false), and returns to Copy mode.
            if (requestCode == 1)
            {
                await Task.Delay(500);

                //changing mode activates binding again so to prevent that we skip it
                isModeBindingResetSkipped = true;
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)//accepted access
                {
                    await LCPCopyVm.ConfirmImportAsync(SideMenuVM.IsLcpCopyPhoneMenuSelected,true);
                }
                else//disallowed access
                {
                    await LCPCopyVm.ConfirmImportAsync(SideMenuVM.IsLcpCopyPhoneMenuSelected, false);
                }

                if (SideMenuVM.IsLcpCopyPhoneMenuSelected)
                {
                    await LCPRestoreVm.MakePhoneFileItemsAsync();
                }
                else
                {
                    await LCPRestoreVm.MakeDriveFileItemsAsync();
                }
                EnableUI(false);
                LCPRestoreVm.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Copy;
            }
        }
        #endregion

        #region Utility Functions

        /// <summary>
        /// The menu indices used below (4 Delete, 2 Export, 1 Copy) are item positions in the
        /// bottom navigation menu and must follow its order.
        /// </summary>
        private async void ChangeMode(LCPRestoreViewModel.RestoreMode mode)
        {
            switch (mode)
            {
                case LCPRestoreViewModel.RestoreMode.Delete:
                    {
                        BottomNavigationView.Menu.GetItem(4).SetChecked(true);
                        RestoreButton.Text = LCPCopyVm.DeleteLabel;
                        // Multiple choice and the select-all row go with the checkboxes that the
                        // item template shows in Delete and Export modes.
                        LCPRestoreListView.ChoiceMode = ChoiceMode.Multiple;
                        SelectAllWrapper.Visibility = ViewStates.Visible;
                        LCPRestoreVm.ItemSelectedChanged(0, false, true);
                        if (SideMenuVM.IsLcpCopyPhoneMenuSelected)
                        {
                            TitleTextView.Text = LCPRestoreVm.LCPDeletePhoneViewHeader;
                        }
                        else if (SideMenuVM.IsLcpCopyModuleMenuSelected)
                        {
                            TitleTextView.Text = LCPRestoreVm.LCPDeleteDriveViewHeader;
                        }
                        break;
                    }
                case LCPRestoreViewModel.RestoreMode.Export:
                    {
                        BottomNavigationView.Menu.GetItem(2).SetChecked(true);

                        RestoreButton.Text = LCPCopyVm.ExportLabel;
                        if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                        {
                            // Guarded for API 23 because the Resources.GetColor overload that
                            // takes a Theme exists only from Android 6.
                            CopyButton.SetTextColor(Resources.GetColor(Resource.Color.red_500, Theme));
                        }
                        LCPRestoreListView.ChoiceMode = ChoiceMode.Multiple;
                        SelectAllWrapper.Visibility = ViewStates.Visible;
                        LCPRestoreVm.ItemSelectedChanged(0, false, true);
                        if (SideMenuVM.IsLcpCopyPhoneMenuSelected)
                        {
                            TitleTextView.Text = LCPCopyVm.ExportHeaderTitlePhone;
                        }
                        else if (SideMenuVM.IsLcpCopyModuleMenuSelected)
                        {
                            TitleTextView.Text = LCPCopyVm.ExportHeaderTitleDrive;
                        }

                        break;
                    }
                case LCPRestoreViewModel.RestoreMode.Import:
                    {
                        // Import starts by showing progress and disabling every control, the copy
                        // button included, so the flow cannot be cancelled.
                        RunOnUiThread(() => {
                            ProgressBar.Visibility = ViewStates.Visible;
                            DisableUI(isCancelable: false);                        
                        });
                      
                        //changing mode activates binding again so to prevent that we skip it
                        isModeBindingResetSkipped = true;
                        if (Build.VERSION.SdkInt >= BuildVersionCodes.M)//checks if user granted storage permission for Android 6+
                        {
                            // Without permission, break leaves the UI disabled; the code-1 branch
                            // of OnRequestPermissionsResult completes the import.
                            if (!RequestStoragePermission(1))
                            {
                                //waits for user response
                                break;
                            }
                            else
                            {
                                await LCPCopyVm.ConfirmImportAsync(SideMenuVM.IsLcpCopyPhoneMenuSelected,true);
                            }
                        }
                        else//doesn't need
                        {
                            await LCPCopyVm.ConfirmImportAsync(SideMenuVM.IsLcpCopyPhoneMenuSelected, true);
                        }
                        if (SideMenuVM.IsLcpCopyPhoneMenuSelected)
                        {
                            await LCPRestoreVm.MakePhoneFileItemsAsync();
                        }
                        else
                        {
                            await LCPRestoreVm.MakeDriveFileItemsAsync();
                        }
                        EnableUI(isCancelable: false);
                        // Assigning Copy here re-enters ChangeMode through the mode binding while
                        // it is attached, and that call resets the list for Copy mode.
                        LCPRestoreVm.CopyRestoreMode = LCPRestoreViewModel.RestoreMode.Copy;
                        break;
                    }
                case LCPRestoreViewModel.RestoreMode.Copy:
                    {
                        BottomNavigationView.Menu.GetItem(1).SetChecked(true);
                        RestoreButton.Text = LCPCopyVm.LcpRestoreTitle;
                        // Single choice pairs with the radio buttons the item template shows
                        // outside Delete and Export modes.
                        LCPRestoreListView.ChoiceMode = ChoiceMode.Single;
                        SelectAllWrapper.Visibility = ViewStates.Gone;

                        // Re-applies the title from its binding when that binding exists,
                        // replacing the Delete or Export header.
                        _titleBinding?.ForceUpdateValueFromSourceToTarget();

                        LCPRestoreVm.ItemSelectedChanged(0, false, true);
                        break;
                    }
            }
        }

        private void StartLCPBackupFragment()
        {
            // The tag lookup keeps a second backup dialog from opening while one is already shown.
            var dialogFragment = FragmentManager.FindFragmentByTag("LCPBackupFragmentTag");
            if (dialogFragment != null)
            {
                return;
            }

            LCPBackupFragment fragment = new LCPBackupFragment();
            fragment.Show(FragmentManager, "LCPBackupFragmentTag");
        }
        #endregion

        /// <summary>
        /// Restore view holder template
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="item">Item.</param>
        /// <param name="convertView">Convert view.</param>
        private View RestoreListViewHolderTemplate(int position, ILCPRestoreItem item, View convertView)
        {
            // Builds or reuses a list row. A new row gets a holder with its child views and click
            // handlers, and a recycled row reuses the holder in its Tag.
            LCPRestoreItemHolder holder;

            if (convertView == null)
            {
                holder = new LCPRestoreItemHolder();
                convertView = LayoutInflater.Inflate(Resource.Layout.restore_list_item, null);
                holder.FileNameTextView = convertView.FindViewById<TextView>(Resource.Id.sd_file_name);
                holder.RootLayout = convertView.FindViewById<LinearLayout>(Resource.Id.LinearLayout1);
                holder.ItemSelectedCheckBox = convertView.FindViewById<CheckBox>(Resource.Id.selected_checkbox);
                holder.ItemSelectedRadioButton = convertView.FindViewById<RadioButton>(Resource.Id.selected_radio_btn);

                if (!holder.ItemSelectedCheckBox.HasOnClickListeners)
                {
                    // The handlers read holder.Position when the click happens, not when they were
                    // attached, so a recycled row reports the row it currently shows.
                    holder.ItemSelectedCheckBox.Click += (sender, args) => LCPRestoreVm.ItemSelectedChanged(holder.Position, holder.ItemSelectedCheckBox.Checked, false);
                }

                if (!holder.ItemSelectedRadioButton.HasOnClickListeners)
                {
                    holder.ItemSelectedRadioButton.Click += (sender, args) => LCPRestoreVm.ItemSelectedChanged(holder.Position, holder.ItemSelectedRadioButton.Checked, false);
                }

                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as LCPRestoreItemHolder;
            }

            if (holder == null)
            {
                // A recycled view whose Tag is not a holder is returned without binding any data.
                return convertView;
            }
            // Checkboxes allow multiple picks in Delete and Export; the radio button is used for
            // the single pick in the other modes.
            if (LCPRestoreVm.CopyRestoreMode == LCPRestoreViewModel.RestoreMode.Delete || 
                LCPRestoreVm.CopyRestoreMode == LCPRestoreViewModel.RestoreMode.Export)
            {
                holder.ItemSelectedCheckBox.Visibility = ViewStates.Visible;
                holder.ItemSelectedRadioButton.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.ItemSelectedCheckBox.Visibility = ViewStates.Gone;
                holder.ItemSelectedRadioButton.Visibility = ViewStates.Visible;
            }

            // Position is written on every bind so the click handlers above use the current row
            // index.
            holder.Position = position;
            holder.FileNameTextView.Text = item.DisplayName;
            holder.ItemSelectedCheckBox.Checked = item.Selected;
            holder.ItemSelectedRadioButton.Checked = item.Selected;
            holder.RootLayout.Tag = position;

            return convertView;
        }


        /// <summary>
        /// Refreshes the adapter, if one is set, and hides the filler once files exist. It never
        /// shows the filler; OnCreate and the delete path do that.
        /// </summary>
        private void RestoreListViewTemplate()
        {
            ((BaseAdapter)LCPRestoreListView.Adapter)?.NotifyDataSetChanged();
            if(LCPRestoreVm.Files.Count>0)
            {
                EmptyListViewFiller.Visibility = ViewStates.Gone;
            }
        }

        private void NotifyUpdatedSelectedCount()
        {
            SelectedCount.Text = LCPRestoreVm.SelectedCount + " ";
        }

        /// <summary>
        /// Derives from Java.Lang.Object so an instance can be stored in View.Tag, which holds only
        /// Java objects.
        /// </summary>
        public class LCPRestoreItemHolder : Java.Lang.Object
        {
            public TextView FileNameTextView { get; set; }
            public TextView FileTypeTextView { get; set; }
            public LinearLayout RootLayout { get; set; }
            public CheckBox ItemSelectedCheckBox { get; set; }
            public RadioButton ItemSelectedRadioButton { get; set; }
            public int Position { get; set; }
        }
    }
}
