/*
 * Shows status parameters in a three-column RecyclerView grid and keeps the header, title,
 * progress bar and grid in step with the shared StatusViewModel through MvvmLight bindings.
 * OnCreate sets up the grid with WLCPSpanSizeLookup and SpacesItemDecoration, creates the adapter,
 * and then calls BindData. A clicked item goes to StatusItemclicked, which has the view model
 * build a value list and opens a dialog. The dialog's confirm event goes to ConfirmClicked, which
 * reorders parameters and/or sends the chosen parameter to the device. Resume and pause are passed
 * on to the view model.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Adapter.Views;
using WLCP.Android.UI.Fragments;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Common.Source.ViewModels.Messages;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Platform_features;
using WLCP.Android.Converters;
using Debug = WLCP.Common.IO.Debug;

namespace WLCP.Android.UI
{
    [Activity(Label = "StatusActivity")]
    public class StatusActivity : SideMenuActivityBase
    {
        /// <summary>
        /// Position of the item whose dialog is open; ConfirmClicked reads it after the dialog
        /// confirms.
        /// </summary>
        private int _selectedItemIndex;
        /// <summary>
        /// Content index meaning no parameter was chosen in the dialog.
        /// </summary>
        private const int ParameterDefault = -1;
        /// <summary>
        /// Cast to GraphStyle and compared with the dialog's visual choice; the inline comment in
        /// ConfirmClicked calls this case "chart with none".
        /// </summary>
        private const int ParameterVisualDefault = 4;
        private StatusGridAdapter _paramAdapter;
        /*general*/
        private static StatusViewModel StatusVm { get {return ViewModelLocator.Current.Status;} }
        private RecyclerView _recyclerView;
        /// <summary>
        /// Looks the view up on first use and caches it, so later calls skip FindViewById.
        /// </summary>
        private RecyclerView StatusRecyclerView => _recyclerView ?? (_recyclerView = FindViewById<RecyclerView>(Resource.Id.StatusRecyclerView));
        /*Header*/
        private TextView _statusMessageTitleTextView;
        public TextView StatusMessageTitleTextView => _statusMessageTitleTextView ?? (_statusMessageTitleTextView = FindViewById<TextView>(Resource.Id.StatusMessageTitleTextView));
        private TextView _statusMessageTextView;
        public TextView StatusMessageTextView => _statusMessageTextView ?? (_statusMessageTextView = FindViewById<TextView>(Resource.Id.StatusMessageTextView));
        /*Side Menu*/
        private static SideMenuViewModel SideVm => ViewModelLocator.Current.SideMenu;

        private Binding _titleBinding;
        private Binding _parambinding;
        private Binding _graphStyleBinding;
        private Binding _statusMessageBinding;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {

            // Side menu selections are cleared only when navigation reports Status as the current
            // page, and before base.OnCreate runs.
            if (((WlcpAndroidNavigationService) ViewModelLocator.Current.Navigation).CurrentPageKey.Equals(WlcpNavigationService.PageKeys.Status.ToString()))
                SideVm.ClearSideMenuItemSelections();

            base.OnCreate(savedInstanceState);
            
            SetContentView(Resource.Layout.StatusLayout);
            // Adapter init
            
            GridLayoutManager layoutManager = new GridLayoutManager(this, 3);
            // Puts positions 0–2 on one shared first row and gives every later item a full row.
            layoutManager.SetSpanSizeLookup(new WLCPSpanSizeLookup());

            StatusRecyclerView.SetLayoutManager(layoutManager);
            _paramAdapter = new StatusGridAdapter(this, StatusVm.Parameters, StatusVm.GetGraphList());
            StatusRecyclerView.SetAdapter(_paramAdapter);
            StatusRecyclerView.AddItemDecoration(new SpacesItemDecoration(Resources.GetDimensionPixelSize(Resource.Dimension.activity_horizontal_margin)));
            StatusRecyclerView.NestedScrollingEnabled = false;
            StatusMessageTitleTextView.Text = StatusVm.StatusMessageTitle;

            BindData();

            ShowFloatingButton(true);
            ShowGeneralStatusBar(false);
        }

        private async void StatusItemclicked(object sender, int pos)
        {
            if (StatusVm.IsThinking)
                return;

            ChangeStatusParameterValueDialogFragment dialog = new ChangeStatusParameterValueDialogFragment();
            Bundle bundle = new Bundle();

            if (await StatusVm.CreateValueItemList(pos))
            {
                // Positions above 2 are the full-width rows, so pos 3 gives isVisual true and pos
                // 1 gives false.
                bundle.PutBoolean("isVisual", (pos > 2));
                dialog.Arguments = bundle;
                _selectedItemIndex = pos;

                dialog.ConfirmWasClicked += ConfirmClicked;

                if (SupportFragmentManager.IsDestroyed)
                    return;
                dialog.Show(SupportFragmentManager, "TAG");
                // Subscribed after Show; when the dialog reports creation, it is initialised and
                // preset to the graph style stored for this position.
                dialog.DialogCreated += (s, e) =>
                {

                    dialog.InitDialog();
                    dialog.SetSelectedGraphStyle(StatusVm.GraphStyleList[pos].Style);
                };
            }
        }

        private async void ConfirmClicked(object sender, StatusContentSelectionEventArgs e)
        {
            // Both a parameter and a chart style were chosen for a full-width row, so the rows are
            // reordered and the parameter is sent. A top-row tile with both chosen matches no
            // branch and goes straight to the holder reset.
            if (e.ContentIndex != ParameterDefault && (e.VisualIndex != (GraphStyle)ParameterVisualDefault) && (_selectedItemIndex > 2))
            {
                StatusVm.SortStatusParameters(_selectedItemIndex, e.ContentIndex, e.VisualIndex);
                await StatusVm.ChangeDeviceParameterAsync(e.ContentIndex);
            }
            else if (e.ContentIndex != ParameterDefault && e.VisualIndex == (GraphStyle)ParameterVisualDefault) //value selected, chart with none, switch back to value
            {
                await StatusVm.ChangeDeviceParameterAsync(e.ContentIndex);
                // Top-row tiles stop here; full-width rows go on to the holder reset below.
                if (_selectedItemIndex <= 2)
                    return;
            }
            else if (e.ContentIndex == ParameterDefault && (e.VisualIndex != (GraphStyle)ParameterVisualDefault) && (_selectedItemIndex > 2))
            {
                // Only a style was chosen, so the rows are reordered with no parameter and nothing
                // is sent to the device.
                StatusVm.SortStatusParameters(_selectedItemIndex, ParameterDefault, e.VisualIndex);
                return;
            }

            // Returns null when the row has no bound holder, for example when it is scrolled off
            // screen, so the flag is only cleared when a holder exists.
            var holder = (StatusViewHolder)StatusRecyclerView.FindViewHolderForAdapterPosition(_selectedItemIndex);
            if (holder != null)
            {
                holder.IsInitialized = false;
            }
        }

        private void BindData()
        {
            // Any change to Parameters redraws the whole grid.
            _parambinding = this.SetBinding(() => StatusVm.Parameters).WhenSourceChanges(() =>
            {
                _paramAdapter.NotifyDataSetChanged();
            });
            _graphStyleBinding = this.SetBinding(() => StatusVm.GraphStyleValue).WhenSourceChanges(() =>
            {
                // The handler is removed from the old adapter before it is replaced and then added
                // to the new one. This binding is the only place ItemClick is subscribed.
                _paramAdapter.ItemClick -= StatusItemclicked;
                _paramAdapter = new StatusGridAdapter(this, StatusVm.Parameters, StatusVm.GetGraphList());
                StatusRecyclerView.SetAdapter(_paramAdapter);
                _paramAdapter.ItemClick += StatusItemclicked;
            });
            // ProgressBarBinding is inherited from the base activity; IsThinking controls the
            // loading bar's visibility.
            ProgressBarBinding = this.SetBinding(() => StatusVm.IsThinking, () => LoadingBar.Visibility).ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _titleBinding = this.SetBinding(() => StatusVm.Title, () => TitleTextView.Text);
            _statusMessageBinding = this.SetBinding(() => StatusVm.StatusMessage).WhenSourceChanges(() =>
            {
                StatusMessageTextView.Text = StatusVm.StatusMessage;
            });
        }

        protected override async void OnResume()
        {
            base.OnResume();
            await StatusVm.ResumeAsync();
        }

        protected override async void OnPause()
        {
            base.OnPause();
            await StatusVm.PauseAsync();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Detaches the adapter from the RecyclerView once the activity is destroyed.
            StatusRecyclerView.SetAdapter(null);
        }
    }

    public class WLCPSpanSizeLookup : GridLayoutManager.SpanSizeLookup
    {
        public override int GetSpanSize(int position)
        {
            // For example, position 2 takes 1 of 3 spans and position 3 takes all 3.
            if(position == 0 || position == 1 || position == 2)
                return 1;
            return 3;
        }
    }
    public class SpacesItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _space;

        public SpacesItemDecoration(int space)
        {
            _space = space;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // Each side gets half the space, so two neighbours in a row are separated by the full
            // space; the bottom gets the whole value.
            outRect.Left = _space/2;
            outRect.Right = _space/2;
            outRect.Bottom = _space;
        }
    }
}
