// Stands in for Android.App.Fragment, DialogFragment, FragmentManager and FragmentTransaction of Mono.Android.
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>A part of an activity with its own lifecycle (android.app.Fragment).</summary>
    public class Fragment : Java.Lang.Object, IHostedFragment
    {
        public Activity Activity { get; private set; }

        public View View { get; private set; }

        public string Tag { get; private set; }

        public FragmentManager FragmentManager { get; private set; }

        public bool IsAdded => Activity != null;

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
            Activity = (Activity)context;
            FragmentManager = Activity.FragmentManager;
            OnAttach(context);
        }

        /// <summary>
        /// OnCreate, OnCreateView and OnActivityCreated always get a null savedInstanceState in
        /// this stub, unlike Android, which passes the saved Bundle when a fragment is re-created
        /// after its state was saved.
        /// </summary>
        void IHostedFragment.PerformCreate() => OnCreate(null);

        View IHostedFragment.PerformCreateView(LayoutInflater inflater, ViewGroup container) => PerformCreateView(inflater, container);

        internal virtual View PerformCreateView(LayoutInflater inflater, ViewGroup container)
        {
            View = OnCreateView(inflater, container, null);
            return View;
        }

        void IHostedFragment.PerformActivityCreated() => OnActivityCreated(null);

        void IHostedFragment.PerformStart() => PerformStart();

        internal virtual void PerformStart() => OnStart();

        void IHostedFragment.PerformResume() => OnResume();

        void IHostedFragment.PerformPause() => OnPause();

        void IHostedFragment.PerformStop() => PerformStop();

        internal virtual void PerformStop() => OnStop();

        void IHostedFragment.PerformDestroyView() => PerformDestroyView();

        internal virtual void PerformDestroyView()
        {
            OnDestroyView();
            View = null;
        }

        void IHostedFragment.PerformDestroy() => OnDestroy();

        void IHostedFragment.PerformDetach()
        {
            OnDetach();
            Activity = null;
        }
    }

    /// <summary>A fragment shown in its own dialog window.</summary>
    public class DialogFragment : Fragment
    {
        private bool _dismissed;

        public Dialog Dialog { get; private set; }

        /// <summary>Adds the fragment; like any commit it runs later, on the UI thread.</summary>
        public void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            FragmentEngine.Commit(() => manager.Engine.AddNow(this, 0, null, tag));
        }

        public void Dismiss()
        {
            if (_dismissed)
                return;
            _dismissed = true;
            Dialog?.Dismiss();
            var manager = FragmentManager;
            if (manager != null)
                FragmentEngine.Commit(() => manager.Engine.RemoveNow(this));
        }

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

    /// <summary>The android.app fragments of an activity.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity activity)
        {
            Engine = new FragmentEngine(() => activity, () => activity.Window.Content);
        }

        internal FragmentEngine Engine { get; }

        public Fragment FindFragmentByTag(string tag) => Engine.FindByTag(tag) as Fragment;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
    }

    /// <summary>A set of fragment changes, run on the UI thread after Commit.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private System.Action _actions = () => { };

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            _actions += () => _manager.Engine.AddNow(fragment, containerViewId, null, tag);
            return this;
        }

        /// <summary>
        /// Always returns 0 in this stub, unlike Android, which returns the back stack entry's id
        /// after AddToBackStack and a negative number otherwise.
        /// </summary>
        public int Commit()
        {
            FragmentEngine.Commit(_actions);
            return 0;
        }
    }
}
