/*
 * Shows a full-width dialog where the user picks backup options from a checkbox list, types a file
 * name, then confirms or cancels the backup. Views are looked up lazily from the inflated layout,
 * so OnCreateView must run before any view property is read. OnActivityCreated attaches the list
 * adapter and wires MVVM Light bindings that keep the progress spinner, file name and drive/phone
 * choice in step with view models shared through ViewModelLocator. Confirm disables input and
 * awaits the backup view model; on success it reloads the restore file list for the selected
 * target and dismisses. Destroying the dialog resets the restore mode and unhooks the button
 * handlers.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Util;
using WLCP.Common.Source.Helpers.LCPCopyModels.LCPCopyModels;
using WLCP.Common.Source.ViewModels;
using static WLCP.Common.Source.ViewModels.LCPRestoreViewModel;
using SearchView = Android.Support.V7.Widget.SearchView;

namespace WLCP.Android.UI.Fragments
{
    public class LCPBackupFragment : DialogFragment
    {
        #region DialogFragment
        public override void OnStart()
        {
            base.OnStart();

            // Runs after base.OnStart so the dialog's window is available; the width fills the
            // screen and the height wraps the content.
            Dialog.Window.SetLayout(WindowManagerLayoutParams.MatchParent,
                WindowManagerLayoutParams.WrapContent);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Touches outside the dialog do not dismiss it, so the usual way out is the Cancel and
            // Confirm handlers, which both clear DialogCreated.
            Dialog.SetCanceledOnTouchOutside(false);
            // The root is kept in _view because every lazy view property below searches it, and
            // those properties throw if read before this line has run.
            _view = inflater.Inflate(Resource.Layout.fragment_lcp_backup, null);
            return _view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Each row is rendered by LCPCopyViewHolderTemplate. The adapter is set before Init so
            // that the list binding's change callback has an adapter to notify.
            LCPListView.Adapter = LCPBackupVm.LcpBackupOptions.GetAdapter<ILCPBackupOptions>(LCPCopyViewHolderTemplate);
            Init();
        }

        public override async void OnResume()
        {
            base.OnResume();
            // The override is async void, so the Android lifecycle does not wait for the view
            // model's OnResume to finish.
            await LCPBackupVm.OnResume();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The restore view model is shared through ViewModelLocator, so its copy restore mode
            // is put back to Default when this dialog is destroyed.
            LCPRestoreVm.CopyRestoreMode = RestoreMode.Default;
            Clear();
        }
        #endregion
        #region Private helper properties
        /// <summary>
        /// Each read goes back to ViewModelLocator, so this fragment works on the same view model
        /// instances as other screens.
        /// </summary>
        private static LCPBackupViewModel LCPBackupVm
        {
            get { return ViewModelLocator.Current.LCPBackupVm; }
        }

        private static SideMenuViewModel SideMenuVM
        {
            get { return ViewModelLocator.Current.SideMenu; }
        }

        private static LCPRestoreViewModel LCPRestoreVm
        {
            get { return ViewModelLocator.Current.LCPRestoreVm; }
        }

        private RelativeLayout ProgressBar
        {
            // Each view property caches its FindViewById result in the matching field on first
            // read; if the lookup returns null, it is retried on the next read.
            get { return _progressBar ?? (_progressBar = _view.FindViewById<RelativeLayout>(Resource.Id.progress_bar)); }
        }

        private ListView LCPListView
        {
            get { return _lcpListView ?? (_lcpListView = _view.FindViewById<ListView>(Resource.Id.lcp_options_list_view)); }
        }

        private EditText LCPBackupFileName
        {
            get { return _lcpBackupFileName ?? (_lcpBackupFileName = _view.FindViewById<EditText>(Resource.Id.lcp_backup_file_name)); }
        }

        private Button CancelButton
        {
            get { return _cancelButton ?? (_cancelButton = _view.FindViewById<Button>(Resource.Id.lcp_options_cancel_button)); }
        }

        private Button ConfirmButton
        {
            get { return _confirmButton ?? (_confirmButton = _view.FindViewById<Button>(Resource.Id.lcp_options_confirm_button)); }
        }

        private TextView ViewHeaderTextView
        {
            get { return _viewHeaderTextView ?? (_viewHeaderTextView = _view.FindViewById<TextView>(Resource.Id.lcp_options_header_text_view)); }
        }

        private TextView SpinnerHeaderTextView
        {
            get { return _spinnerHeaderTextView ?? (_spinnerHeaderTextView = _view.FindViewById<TextView>(Resource.Id.lcp_backup_spinner_header_text_view)); }
        }

        private TextView FileNameHeaderTextView
        {
            get { return _fileNameHeaderTextView ?? (_fileNameHeaderTextView = _view.FindViewById<TextView>(Resource.Id.lcp_backup_file_name_header_text_view)); }
        }
        #endregion
        #region Initialise properties
        private View _view;
        private RelativeLayout _progressBar;
        private ListView _lcpListView;
        private EditText _lcpBackupFileName;
        private Button _cancelButton;
        private Button _confirmButton;
        private TextView _viewHeaderTextView;
        private TextView _spinnerHeaderTextView;
        private TextView _fileNameHeaderTextView;
        /// <summary>
        /// Bindings are held in fields so they stay referenced while the dialog lives; an MVVM
        /// Light binding that is garbage-collected stops updating.
        /// </summary>
        private Binding _progressBarBinding;
        private Binding _listBinding;
        private Binding _backupFilenameBinding;
        private Binding _lcpDeviceSelectedBinding;
        private Binding _lcpDriveSelectedBinding;
        #endregion
        #region Private Helpers
        /// <summary>
        /// Click handlers are attached last and removed again by Clear in OnDestroy.
        /// </summary>
        private void Init()
        {
            SetTitles();
            // When LcpBackupOptions raises a change, the adapter redraws the list; the
            // null-conditional skips this if no adapter is set.
            _listBinding = LCPBackupVm.SetBinding(() => LCPBackupVm.LcpBackupOptions)
                .WhenSourceChanges(() =>
                {
                    ((BaseAdapter)LCPListView.Adapter)?.NotifyDataSetChanged();
                });
            BindData();
            CancelButton.Text = LCPBackupVm.StringProvider.CancelText;
            ConfirmButton.Text = LCPBackupVm.StringProvider.ConfirmText;
            CancelButton.Click += CancelClicked;
            ConfirmButton.Click += ConfirmClicked;
        }

        private void BindData()
        {
            // One-way binding whose callback swaps the spinner and the list each time IsThinking
            // changes.
            _progressBarBinding = this.SetBinding(() => LCPBackupVm.IsThinking)
                .WhenSourceChanges(HandleIsThinking);

            // Two-way binding: typing in the text box updates BackupFilename, and setting
            // BackupFilename in the view model rewrites the text box.
            _backupFilenameBinding = LCPBackupVm.SetBinding(() => LCPBackupVm.BackupFilename, () => LCPBackupFileName.Text,
                BindingMode.TwoWay);

            // The side menu's drive selection and SaveToDriveSelected mirror each other in both
            // directions, so the drive chosen in the menu becomes the backup target.
            _lcpDriveSelectedBinding = SideMenuVM.SetBinding(() => SideMenuVM.IsLcpCopyModuleMenuSelected,
                () => LCPBackupVm.SaveToDriveSelected, BindingMode.TwoWay);

            // The same two-way mirroring, between the side menu's phone selection and
            // SaveToPhoneSelected.
            _lcpDeviceSelectedBinding = SideMenuVM.SetBinding(() => SideMenuVM.IsLcpCopyPhoneMenuSelected, 
                () => LCPBackupVm.SaveToPhoneSelected, BindingMode.TwoWay);
        }

        /// <summary>
        /// Reloads the restore view model's file list for the target the side menu marks as
        /// selected. Phone is checked first, and if neither flag is set nothing is loaded; callers
        /// do not wait for it.
        /// </summary>
        private async void RefreshListView()
        {
            if (SideMenuVM.IsLcpCopyPhoneMenuSelected)
                await LCPRestoreVm.MakePhoneFileItemsAsync();
            else if (SideMenuVM.IsLcpCopyModuleMenuSelected)
                await LCPRestoreVm.MakeDriveFileItemsAsync();
        }

        private void CancelClicked(object sender, EventArgs e)
        {
            // Cancel resets the view model's cancellation token, closes the dialog if it still
            // exists, and clears DialogCreated.
            LCPBackupVm.ResetCancellationToken();
            Dialog?.Dismiss();
            LCPBackupVm.DialogCreated = false;
        }

        private void HandleIsThinking()
        {
            // The spinner and the list are never shown together: while IsThinking is true the list
            // is Gone, taking no space, and the spinner is Visible.
            if (LCPBackupVm.IsThinking)
            {
                ProgressBar.Visibility = ViewStates.Visible;
                LCPListView.Visibility = ViewStates.Gone;
            }
            else
            {
                ProgressBar.Visibility = ViewStates.Gone;
                LCPListView.Visibility = ViewStates.Visible;
            }
        }

        private void SetTitles()
        {
            // The header depends on the side-menu target, with phone checked first; if neither
            // flag is set, the header keeps its text from the layout.
            if (SideMenuVM.IsLcpCopyPhoneMenuSelected)
                ViewHeaderTextView.Text = LCPBackupVm.LcpCopyPhoneTitle;
            else if (SideMenuVM.IsLcpCopyModuleMenuSelected) 
                ViewHeaderTextView.Text = LCPBackupVm.LcpCopyDriveTitle;
            SpinnerHeaderTextView.Text = LCPBackupVm.LCPCopySpinnerHeader;
            FileNameHeaderTextView.Text = LCPBackupVm.LCPCopyFilenameHeader;
            // LCPCopyFileName appears only as a hint; the actual text comes from the two-way
            // BackupFilename binding.
            LCPBackupFileName.Hint = LCPBackupVm.LCPCopyFileName;
        }

        private void Clear()
        {
            CancelButton.Click -= CancelClicked;
            ConfirmButton.Click -= ConfirmClicked;
        }

        private async void ConfirmClicked(object sender, EventArgs e)
        {
            // Input is disabled while the confirm call is awaited, so Confirm cannot be pressed
            // twice. The finally block re-enables it whether the call returns true or false or
            // throws.
            DisableUI();
            try
            {
                // Only a true result refreshes the list and dismisses the dialog. On false, or
                // when an exception is caught and ignored, the dialog stays open.
                if (await LCPBackupVm.ConfirmAsync())
                {
                    // RefreshListView is not awaited, so the dialog dismisses while the file list
                    // may still be loading.
                    RefreshListView();
                    Dialog?.Dismiss();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                EnableUI();
                // DialogCreated is cleared on every path, including a false result that leaves the
                // dialog open.
                LCPBackupVm.DialogCreated = false;
            }
        }

        private void DisableUI()
        {
            ConfirmButton.Enabled = false;
            LCPListView.Enabled = false;
            LCPBackupFileName.Enabled = false;
        }

        private void EnableUI()
        {
            ConfirmButton.Enabled = true;
            LCPListView.Enabled = true;
            LCPBackupFileName.Enabled = true;
        }

        /// <summary>
        /// Row renderer passed to GetAdapter. It reuses convertView when its Tag holds an
        /// LCPCopyItemHolder; otherwise it inflates lcp_backup_item, finds the row's views and
        /// attaches one click handler. Every call then rebinds position, text and checked state to
        /// the current item.
        /// </summary>
        private View LCPCopyViewHolderTemplate(int position, ILCPBackupOptions item, View convertView)
        {
            LCPCopyItemHolder holder = convertView?.Tag as LCPCopyItemHolder;
            View view = convertView;
            if (holder == null)
            {
                holder = new LCPCopyItemHolder();
                view = Activity.LayoutInflater.Inflate(Resource.Layout.lcp_backup_item, null);
                holder.OptionNameTextView = view.FindViewById<TextView>(Resource.Id.lcp_backup_option_name_check_box);
                holder.ItemSelectedCheckBox = view.FindViewById<CheckBox>(Resource.Id.lcp_backup_option_selected_check_box);
                // The handler reads holder.Position when the click happens, not when the handler
                // is created. A row first built for position 0 and later reused for position 5
                // therefore calls ItemSelectedChanged(5, checked).
                if (!holder.ItemSelectedCheckBox.HasOnClickListeners)
                    holder.ItemSelectedCheckBox.Click += (sender, args) =>
                        LCPBackupVm.ItemSelectedChanged(holder.Position, holder.ItemSelectedCheckBox.Checked);
                view.Tag = holder;
            }

            // Position is refreshed on every bind so the click handler above targets the item the
            // row shows now.
            holder.Position = position;
            holder.ItemSelectedCheckBox.Tag = position;
            holder.ItemSelectedCheckBox.Text = item.OptionName;
            // Setting Checked in code does not raise Click, so rebinding a row does not call
            // ItemSelectedChanged.
            holder.ItemSelectedCheckBox.Checked = item.Selected;
            
            return view;
        }
        #endregion
        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in a View's Tag, which takes a Java
        /// object.
        /// </summary>
        public class LCPCopyItemHolder : Java.Lang.Object
        {

            public TextView OptionNameTextView { get; set; }
            public CheckBox ItemSelectedCheckBox { get; set; }
            public int Position { get; set; }

        }
    }
}
