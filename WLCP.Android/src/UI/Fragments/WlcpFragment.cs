/*
 * Base fragment that loads its page only while it is both resumed and marked visible, and unloads
 * when either stops. OnResume, OnPause and the UserVisibleHint setter each call TryLoad or
 * TryUnload, and _isLoaded makes LoadFragment and UnloadFragment strictly alternate. It also gets
 * its editing view model lazily from the host context when that context implements
 * IViewModelServer.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels.interfaces.Editing;

namespace WLCP.Android.UI.Fragments
{
    public class WlcpFragment : global::Android.Support.V4.App.Fragment, IWlcpFragment
    {
        public WlcpFragment()
        {

        }

        public WlcpFragment(bool _isWizardFirstParam)
        {
            IsWizardFirstParam = _isWizardFirstParam;
        }


        IEditViewModelChoice _viewModel;
        /// <summary>
        /// Cached after the first non-null result; while no server is attached it yields null and
        /// asks again on the next access.
        /// </summary>
        protected IEditViewModelChoice ViewModel => _viewModel ?? (_viewModel = _viewModelServer?.GetViewModelFor(this));

        IViewModelServer _viewModelServer;

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Null when the host context does not implement IViewModelServer.
            _viewModelServer = context as IViewModelServer;
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // Only the server is dropped; an already cached view model is kept.
            _viewModelServer = null;
        }

        public bool IsWizardFirstParam = false;

        public override bool UserVisibleHint
        {
            get
            {
                return base.UserVisibleHint;
            }
            set
            {
                // The base value is stored first because TryLoad and TryUnload read
                // UserVisibleHint.
                base.UserVisibleHint = value;

                if (value)
                {
                    TryLoad();
                }
                else
                {
                    TryUnload();
                }
            }
        }

        bool _isResumed;

        public override void OnResume()
        {
            base.OnResume();
            _isResumed = true;
            TryLoad();
        }

        public override void OnPause()
        {
            base.OnPause();
            _isResumed = false;
            TryUnload();
        }

        bool _isLoaded;

        private void TryLoad()
        {
            // Example: if the pager sets the hint to true before OnResume, nothing loads yet;
            // OnResume then finds both flags true and loads once.
            if (_isResumed && UserVisibleHint && !_isLoaded)
            {
                _isLoaded = true;
                // This ensures we load only when the fragment is actually in view
                LoadFragment();
            }
        }

        private void TryUnload()
        {
            // Either losing visibility or pausing is enough to unload, but only a loaded fragment
            // unloads.
            if (!_isResumed || !UserVisibleHint)
            {
                if (_isLoaded)
                {
                    _isLoaded = false;
                    // This ensures we unload only when the fragment is done being observed
                    UnloadFragment();
                }
            }
        }

        public virtual void LoadFragment()
        {

        }

        public virtual void UnloadFragment()
        {

        }
    }
}
