// Stands in for Android.Support.V4.App (Fragment, DialogFragment, FragmentActivity, FragmentManager) of the Xamarin support library.
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>A part of an activity with its own lifecycle and child fragments.</summary>
    public class Fragment : Java.Lang.Object, IHostedFragment
    {
        private FragmentManager _childFragmentManager;
        private FragmentState _state;

        public FragmentActivity Activity { get; private set; }

        public View View { get; private set; }

        public string Tag { get; private set; }

        public Bundle Arguments { get; set; }

        public bool IsAdded => Activity != null;

        public bool IsResumed => _state == FragmentState.Resumed;

        /// <summary>Whether the fragment's page is the one in view (set by pager adapters).</summary>
        public virtual bool UserVisibleHint { get; set; } = true;

        /// <summary>The manager of the fragments inside this one.</summary>
        public FragmentManager ChildFragmentManager
        {
            get
            {
                if (_childFragmentManager == null)
                {
                    _childFragmentManager = new FragmentManager(() => Activity, () => View, () => Activity == null || Activity.IsDestroyed);
                    _childFragmentManager.Engine.Dispatch(_state);
                }
                return _childFragmentManager;
            }
        }

        string IHostedFragment.Tag
        {
            get => Tag;
            set => Tag = value;
        }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        void IHostedFragment.PerformAttach(Context context, FragmentEngine manager)
        {
            Activity = (FragmentActivity)context;
            OnAttach(context);
        }

        void IHostedFragment.PerformCreate()
        {
            // OnCreate, OnCreateView and OnActivityCreated always get null for the saved state
            // here, so a fragment never sees a restored bundle, unlike on Android after its
            // activity is recreated.
            OnCreate(null);
            Move(FragmentState.Created);
        }

        View IHostedFragment.PerformCreateView(LayoutInflater inflater, ViewGroup container) => PerformCreateView(inflater, container);

        internal virtual View PerformCreateView(LayoutInflater inflater, ViewGroup container)
        {
            View = OnCreateView(inflater, container, null);
            return View;
        }

        void IHostedFragment.PerformActivityCreated()
        {
            OnActivityCreated(null);
            Move(FragmentState.ActivityCreated);
        }

        void IHostedFragment.PerformStart() => PerformStart();

        internal virtual void PerformStart()
        {
            OnStart();
            Move(FragmentState.Started);
        }

        void IHostedFragment.PerformResume()
        {
            OnResume();
            Move(FragmentState.Resumed);
        }

        void IHostedFragment.PerformPause()
        {
            Move(FragmentState.Started);
            OnPause();
        }

        void IHostedFragment.PerformStop() => PerformStop();

        internal virtual void PerformStop()
        {
            Move(FragmentState.ActivityCreated);
            OnStop();
        }

        void IHostedFragment.PerformDestroyView() => PerformDestroyView();

        internal virtual void PerformDestroyView()
        {
            Move(FragmentState.Created);
            OnDestroyView();
            View = null;
        }

        void IHostedFragment.PerformDestroy()
        {
            _childFragmentManager?.Engine.DispatchDestroy();
            _childFragmentManager = null;
            _state = FragmentState.Initializing;
            OnDestroy();
        }

        void IHostedFragment.PerformDetach()
        {
            OnDetach();
            Activity = null;
        }

        /// <summary>The fragment reached a state: its child fragments follow.</summary>
        private void Move(FragmentState state)
        {
            _state = state;
            _childFragmentManager?.Engine.Dispatch(state);
        }
    }

    /// <summary>A fragment shown in its own dialog window.</summary>
    public class DialogFragment : Fragment
    {
        private bool _dismissed;
        private FragmentManager _manager;

        public Dialog Dialog { get; private set; }

        /// <summary>Adds the fragment; like any commit it runs later, on the UI thread.</summary>
        public void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            _manager = manager;
            FragmentEngine.Commit(() => manager.Engine.AddNow(this, 0, null, tag));
        }

        public void Dismiss()
        {
            if (_dismissed)
                return;
            _dismissed = true;
            Dialog?.Dismiss();
            var manager = _manager;
            if (manager != null)
                FragmentEngine.Commit(() => manager.Engine.RemoveNow(this));
        }

        /// <summary>
        /// The dialog is built without any theme, whereas Android passes the fragment's theme to
        /// the new Dialog.
        /// </summary>
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        internal override View PerformCreateView(LayoutInflater inflater, ViewGroup container)
        {
            Dialog = OnCreateDialog(null);
            Dialog.DismissEvent += (s, e) => Dismiss();
            var view = base.PerformCreateView(inflater, null);
            if (view != null)
                Dialog.SetContentView(view);
            return null;
        }

        internal override void PerformStart()
        {
            base.PerformStart();
            Dialog?.Show();
        }

        internal override void PerformDestroyView()
        {
            base.PerformDestroyView();
            _dismissed = true;
            Dialog?.Dismiss();
            Dialog = null;
        }
    }

    /// <summary>An activity with support-library fragments.</summary>
    public class FragmentActivity : Activity
    {
        private FragmentManager _supportFragmentManager;

        public FragmentManager SupportFragmentManager =>
            _supportFragmentManager ?? (_supportFragmentManager = new FragmentManager(() => this, () => Window.Content, () => IsDestroyed));

        internal override void DispatchFragments(FragmentState state)
        {
            base.DispatchFragments(state);
            SupportFragmentManager.Engine.Dispatch(state);
        }

        internal override void DestroyFragments()
        {
            base.DestroyFragments();
            SupportFragmentManager.Engine.DispatchDestroy();
        }
    }

    /// <summary>The support fragments of an activity or of a parent fragment.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly System.Func<bool> _hostDestroyed;

        internal FragmentManager(System.Func<Context> context, System.Func<View> rootView, System.Func<bool> hostDestroyed)
        {
            _hostDestroyed = hostDestroyed;
            Engine = new FragmentEngine(context, rootView);
        }

        internal FragmentEngine Engine { get; }

        /// <summary>
        /// IsDestroyed is the only public member here; Android's FragmentManager also offers
        /// transactions, lookups by tag and the back stack, which this stub leaves out.
        /// </summary>
        public bool IsDestroyed => Engine.IsDestroyed || _hostDestroyed();
    }
}
