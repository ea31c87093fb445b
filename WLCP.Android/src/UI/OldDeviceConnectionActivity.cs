/*
 * Device-connection screen listing Wi-Fi networks. OnCreate tints the status bar and loads the
 * layout. Each resume wires the list adapter, the demo-mode button and a binding from IsThinking
 * to the loading bar, writes a default device address into the view model and resumes it. Pause
 * detaches the bindings and pauses the view model. SetupViewHolder builds or reuses one list row
 * per network, keeping its child views in a holder stored in the row's Tag.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;
using Extensions = GalaSoft.MvvmLight.Helpers.Extensions;

namespace WLCP.Android.UI
{
    [Activity(Label = "DeviceConnectionActivity_old", NoHistory = false,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class OldDeviceConnectionActivity : WlcpActivityBase
    {
        /// <summary>
        /// Null when the locator has no LoggerFactory, which is why calls go through ?. below.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create("DeviceConnectionActivity", true);

        /// <summary>
        /// Written into the view model on every resume, replacing whatever address it held before.
        /// </summary>
        private const string AddressEditTextDefaultValue = "192.168.1.1";

        private DeviceConnectionViewModel _deviceConnectionViewModel;
        private DeviceConnectionViewModel DeviceConnectionViewModel =>
            _deviceConnectionViewModel ?? (_deviceConnectionViewModel = ViewModelLocator.Current.DeviceConnection);

        private ProgressBar _loadingBar;

        private ProgressBar LoadingBar =>
            _loadingBar ?? (_loadingBar = FindViewById<ProgressBar>(Resource.Id.LoadingBar));

        private SwipeRefreshLayout _refreshLayout;

        private SwipeRefreshLayout RefreshLayout =>
            _refreshLayout ?? (_refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.ListViewLayout));

        private Button _connectButton;

        public Button ConnectButton =>
            _connectButton ?? (_connectButton = FindViewById<Button>(Resource.Id.ConnectButton));

        private ListView _connectionListView;

        private ListView ConnectionListView =>
            _connectionListView ?? (_connectionListView = FindViewById<ListView>(Resource.Id.ListView));

        private ObservableAdapter<WifiNetworkViewModel> _connectionAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _logger?.Info("OnCreate");
            // DrawsSystemBarBackgrounds and a cleared TranslucentStatus are what let the window
            // paint its own status bar colour.
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            // Below API 23 the status bar keeps its default colour.
            if ((int) Build.VERSION.SdkInt >= 23)
            {
                Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.green)));
            }
            SetContentView(Resource.Layout.DeviceConnection);
        }

        /// <summary>
        /// Called on every resume, so each call adds another ItemClick handler and a new progress
        /// binding; the Click handler is attached only once.
        /// </summary>
        private void SetupView()
        {
            ConnectionListView.Adapter = _connectionAdapter;
            // Removing before adding keeps exactly one Click handler across repeated resumes;
            // removing a handler that is not attached does nothing.
            ConnectButton.Click -= DemoModeClicked;
            ConnectButton.Click += DemoModeClicked;
            ConnectionListView.ItemClick += (o, e) => { };
            // A new binding is made each resume and replaces the field. The previous one was
            // detached in OnPause.
            _progressBarBinding = this.SetBinding(() => DeviceConnectionViewModel.IsThinking, () => LoadingBar.Visibility).ConvertSourceToTarget(WLCP.Android.Converters.BooleanToVisibilityConverter.Convert);
        }

        private GalaSoft.MvvmLight.Helpers.Binding _addressBinding;
        private GalaSoft.MvvmLight.Helpers.Binding _connectionListBinding;
        /// <summary>
        /// OnPause detaches this without a null check. That works because Android calls OnResume,
        /// and so SetupView, before any OnPause.
        /// </summary>
        private GalaSoft.MvvmLight.Helpers.Binding _progressBarBinding;

        private async void DemoModeClicked(object sender, EventArgs e)
        {
            await DeviceConnectionViewModel.ConnectDemoModeAsync();
        }

        protected override async void OnResume()
        {
            base.OnResume();
            SetupView();
            // Set before ResumeAsync, so the view model resumes with the default address.
            DeviceConnectionViewModel.DeviceAddress = AddressEditTextDefaultValue;
            await DeviceConnectionViewModel.ResumeAsync();
        }

        protected override async void OnPause()
        {
            base.OnPause();
            // ?. because this binding may never have been assigned.
            _connectionListBinding?.Detach();
            _progressBarBinding.Detach();
            await DeviceConnectionViewModel.PauseAsync();
        }

        /// <summary>
        /// Row factory for the network list; position is not used. For a new row (convertView null)
        /// it inflates WifiNetworkRow and stores a fresh holder in Tag. For a recycled row it reads
        /// the holder back from Tag. For a connected network named "Lab", the title becomes "Lab"
        /// and the subtitle shows "Connected". Otherwise the subtitle is hidden and emptied.
        /// </summary>
        public View SetupViewHolder(int position, WifiNetworkViewModel item, View convertView)
        {
            WifiNetworViewHolder viewHolder;
            var view = convertView;
            if (view == null)
            {
                viewHolder = new WifiNetworViewHolder();

                view = LayoutInflater.Inflate(Resource.Layout.WifiNetworkRow, null);

                viewHolder.NetworkIndicater = view.FindViewById<ImageView>(Resource.Id.WifiNetworkImageView);
                viewHolder.NetworkHeader = view.FindViewById<TextView>(Resource.Id.WifiNetworkTitleTextView);
                viewHolder.NetworkSubHeader = view.FindViewById<TextView>(Resource.Id.WifiNetworkSubtitleTextView);

                view.Tag = viewHolder;
            }
            else
            {
                viewHolder = convertView.Tag as WifiNetworViewHolder;
            }
            // A recycled view whose Tag is not a holder is returned unchanged, without the item's
            // data.
            if (viewHolder == null) return view;
            // A null Ssid shows as an empty title.
            viewHolder.NetworkHeader.Text = item.Ssid ?? "";
            viewHolder.NetworkSubHeader.Visibility = item.IsConnected ? ViewStates.Visible : ViewStates.Gone;
            viewHolder.NetworkSubHeader.Text = item.IsConnected ? "Connected" : "";
            return view;
        }

        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag only accepts Java objects.
        /// </summary>
        public class WifiNetworViewHolder : Java.Lang.Object
        {
            public ImageView NetworkIndicater;
            public TextView NetworkHeader;
            public TextView NetworkSubHeader;
        }
    }
}
